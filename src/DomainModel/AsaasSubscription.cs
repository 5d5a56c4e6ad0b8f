/*
 * Maps a gateway subscription onto a local row that gets its id, organization and sync fields from
 * BaseEntityAsaas. Each property reads and writes the JSON name given in its attribute.
 */
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    /// <summary>
    /// Recurring charge of a customer. Discount, Interest and Fine are parts of its own row. Dates
    /// stay as the gateway's text.
    /// </summary>
    public class AsaasSubscription : BaseEntityAsaas
    {
        [JsonProperty("customer")]
        public string Customer { get; set; }

        [JsonProperty("billingType")]
        public string BillingType { get; set; }

        [JsonProperty("cycle")]
        public string Cycle { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }

        /// <summary>
        /// Kept as a string, so the caller must parse it. A bad format is stored as given and does
        /// not fail deserialization.
        /// </summary>
        [JsonProperty("nextDueDate")]
        public string NextDueDate { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("dateCreated")]
        public string DateCreated { get; set; }

        [JsonProperty("paymentLink")]
        public string PaymentLink { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("deleted")]
        public bool Deleted { get; set; }

        /// <summary>
        /// Discount, Interest and Fine start as empty objects. A new subscription therefore
        /// serializes them as objects with 0 values and null types rather than as null. This
        /// differs from AsaasPayment, where they start null. An explicit null in the JSON still
        /// sets them to null.
        /// </summary>
        [JsonProperty("discount")]
        public AsaasDiscount Discount { get; set; } = new AsaasDiscount();

        [JsonProperty("interest")]
        public AsaasInterest Interest { get; set; } = new AsaasInterest();

        [JsonProperty("fine")]
        public AsaasFine Fine { get; set; } = new AsaasFine();
    }
}
