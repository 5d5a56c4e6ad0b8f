using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    /// <summary>
    /// Charge to a customer. Discount, Interest and Fine are parts of its own row; Split holds its
    /// AsaasPaymentSplit rows.
    /// </summary>
    public class AsaasPayment : BaseEntityAsaas
    {
        /// <summary>
        /// Gateway customer id as text, not a local key.
        /// </summary>
        [JsonProperty("customer")]
        public string Customer { get; set; }

        [JsonProperty("billingType")]
        public string BillingType { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("dueDate")]
        public DateTime DueDate { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("paymentDate")]
        public DateTime? PaymentDate { get; set; }

        [JsonProperty("anticipated")]
        public bool Anticipated { get; set; }

        [JsonProperty("bankSlipUrl")]
        public string BankSlipUrl { get; set; }

        [JsonProperty("invoiceNumber")]
        public string InvoiceNumber { get; set; }

        [JsonProperty("invoiceUrl")]
        public string InvoiceUrl { get; set; }

        [JsonProperty("deleted")]
        public bool Deleted { get; set; }

        /// <summary>
        /// Local only: when the background job last refreshed the row.
        /// </summary>
        public DateTime? LastSyncDateTime { get; set; }

        [JsonProperty("discount")]
        public AsaasDiscount Discount { get; set; }

        [JsonProperty("interest")]
        public AsaasInterest Interest { get; set; }

        [JsonProperty("fine")]
        public AsaasFine Fine { get; set; }

        [JsonProperty("split")]
        public virtual ICollection<AsaasPaymentSplit> Split { get; set; } = new HashSet<AsaasPaymentSplit>();
    }

    /// <summary>
    /// Share of a charge paid to another wallet, as a fixed value or a percentage.
    /// </summary>
    public class AsaasPaymentSplit : CYBEREL.DomainModel.Core.BaseEntity
    {
        public long AsaasPaymentId { get; set; }

        [JsonProperty("walletId")]
        public string WalletId { get; set; }

        [JsonProperty("fixedValue")]
        public decimal? FixedValue { get; set; }

        [JsonProperty("percentualValue")]
        public decimal? PercentualValue { get; set; }
    }

    /// <summary>
    /// Discount of a charge or subscription, stored in its owner's row.
    /// </summary>
    public class AsaasDiscount
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("dueDateLimitDays")]
        public int DueDateLimitDays { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Interest of a charge or subscription, stored in its owner's row.
    /// </summary>
    public class AsaasInterest
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Fine of a charge or subscription, stored in its owner's row.
    /// </summary>
    public class AsaasFine
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Notification sent about a charge.
    /// </summary>
    public class AsaasPaymentNotification : BaseEntityAsaas
    {
    }
}
