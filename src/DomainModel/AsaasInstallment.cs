/*
 * Describes an installment plan bound from camel-case JSON. Its three amounts are decimals, its
 * count and expiration day are ints, and the customer is held only as a text id.
 */
using Newtonsoft.Json;
using System;
using CYBEREL.DomainService.Payments.Asaas.Enuns;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasInstallment : BaseEntityAsaas
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("netValue")]
        public decimal NetValue { get; set; }

        [JsonProperty("paymentValue")]
        public decimal PaymentValue { get; set; }

        /// <summary>
        /// InstallmentCount and ExpirationDay default to 0 when their keys are absent, so 0 cannot
        /// be told apart from missing. This class enforces no range on them.
        /// </summary>
        [JsonProperty("installmentCount")]
        public int InstallmentCount { get; set; }

        [JsonProperty("billingType")]
        public string BillingType { get; set; }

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
}
