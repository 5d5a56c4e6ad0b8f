/*
 * Wire types for installment plans. They cover a plan as the gateway returns it, a list filter
 * that only carries the paging of GetListRequest, and the short reply to reversing a plan. Replies
 * keep only the fields they declare.
 */
using Newtonsoft.Json;
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// An installment plan, without its charges.
    /// </summary>
    public class InstallmentResponse
    {
        [JsonProperty("object")]
        public string Object { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("netValue")]
        public decimal NetValue { get; set; }

        [JsonProperty("paymentValue")]
        public decimal PaymentValue { get; set; }

        /// <summary>
        /// Non-nullable ints, so a missing count or expiration day reads as 0.
        /// </summary>
        [JsonProperty("installmentCount")]
        public int InstallmentCount { get; set; }

        [JsonProperty("billingType")]
        public string BillingType { get; set; }

        /// <summary>
        /// Nullable, so an unpaid plan or a missing paymentDate reads as null.
        /// </summary>
        [JsonProperty("paymentDate")]
        public DateTime? PaymentDate { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("expirationDay")]
        public int ExpirationDay { get; set; }

        [JsonProperty("deleted")]
        public bool Deleted { get; set; }

        [JsonProperty("dateCreated")]
        public DateTime? DateCreated { get; set; }

        [JsonProperty("customer")]
        public string Customer { get; set; }

        [JsonProperty("paymentLink")]
        public string PaymentLink { get; set; }
    }

    /// <summary>
    /// Adds no filters, so only the paging fields from GetListRequest apply.
    /// </summary>
    public class InstallmentListRequest : GetListRequest
    {
    }

    /// <summary>
    /// Reads only id and status. Newtonsoft by default drops the other fields of the reply.
    /// </summary>
    public class InstallmentReverseResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
