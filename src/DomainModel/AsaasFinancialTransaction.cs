/*
 * Records one financial movement: amount, balance, type, date and description, plus text ids of
 * what the movement came from. Only the payment is also held as a local key with a navigation. The
 * transfer, anticipation, bill, invoice, dunning and report ids are plain strings, so nothing
 * loads matching rows for them.
 */
using Newtonsoft.Json;
using System;
using CYBEREL.DomainModel.Core;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasFinancialTransaction : BaseEntityAsaas, IRestrictedByUserOptional
    {
        /// <summary>
        /// Nullable, so a transaction can exist with no user attached.
        /// </summary>
        public long? UserId { get; set; }

        /// <summary>
        /// Value and Balance are non-nullable decimals, so a missing key leaves 0.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }
        
        [JsonProperty("balance")]
        public decimal Balance { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("date")]
        public DateTime? Date { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// PaymentId is the gateway's text id; PaymentZALNOTRAId is a local key to the payment row.
        /// </summary>
        [JsonProperty("paymentId")]
        public string PaymentId { get; set; }

        [JsonProperty("paymentZALNOTRAId")]
        public long? PaymentZALNOTRAId { get; set; }   
        /// <summary>
        /// Navigation loaded through PaymentZALNOTRAId.
        /// </summary>
        public virtual AsaasPayment PaymentZALNOTRA { get; set; }  

        [JsonProperty("transferId")]
        public string TransferId { get; set; }

        [JsonProperty("anticipationId")]
        public string AnticipationId { get; set; }

        [JsonProperty("billId")]
        public string BillId { get; set; }

        [JsonProperty("invoiceId")]
        public string InvoiceId { get; set; }

        [JsonProperty("paymentDunningId")]
        public string PaymentDunningId { get; set; }

        [JsonProperty("creditBureauReportId")]
        public string CreditBureauReportId { get; set; }

    }
}
