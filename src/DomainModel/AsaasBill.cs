/*
 * Maps a bill record from camel-case JSON into an entity, keeping amounts as decimals and most
 * dates as raw text.
 */
using Newtonsoft.Json;
using System;
using CYBEREL.DomainService.Payments.Asaas.Enuns;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasBill : BaseEntityAsaas
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Non-nullable, so a missing "value" key leaves 0 and an absent amount looks the same as a
        /// zero one.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }

        /// <summary>
        /// Held as a decimal, so a fractional discount in the JSON keeps its cents.
        /// </summary>
        [JsonProperty("discount")]
        public decimal Discount { get; set; }

        [JsonProperty("identificationField")]
        public string IdentificationField { get; set; }

        /// <summary>
        /// DueDate and ScheduleDate are strings, so their format is whatever the JSON held. Unlike
        /// PaymentDate, nothing here parses or checks them.
        /// </summary>
        [JsonProperty("dueDate")]
        public string DueDate { get; set; }

        [JsonProperty("scheduleDate")]
        public string ScheduleDate { get; set; }

        /// <summary>
        /// Nullable, so a missing or null paymentDate stays null instead of becoming a default
        /// date.
        /// </summary>
        [JsonProperty("paymentDate")]
        public DateTime? PaymentDate { get; set; }

        /// <summary>
        /// Decimal like Discount and Value.
        /// </summary>
        [JsonProperty("fee")]
        public decimal Fee { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        [JsonProperty("transactionReceiptUrl")]
        public string TransactionReceiptUrl { get; set; }

        [JsonProperty("canBeCancelled")]
        public bool CanBeCancelled { get; set; }

        [JsonProperty("failReasons")]
        public string FailReasons { get; set; }
    }
}
