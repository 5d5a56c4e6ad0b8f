/*
 * Shapes for updating a subscription and reading the result. The request extends its base request
 * type with lowercase properties and no attributes, so keys follow the property names, and it adds
 * an updatePendingPayments flag. The response pins every key and echoes the subscription with its
 * discount, fine and interest blocks. The request and response blocks are separate types with the
 * same members.
 */
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Lowercase names with no attributes, so the keys go out as value and dueDateLimitDays,
    /// exactly as written.
    /// </summary>
    public class SubscriptionUpdateDiscountRequest
    {
        public decimal value { get; set; }

        public int dueDateLimitDays { get; set; }
    }
    public class SubscriptionUpdateFineRequest
    {
        public decimal value { get; set; }
    }

    public class SubscriptionUpdateInterestRequest
    {
        public decimal value { get; set; }
    }
    public class SubscriptionUpdateRequest : BaseAsaasRequest
    {
        public string billingType { get; set; }

        /// <summary>
        /// nextDueDate is a string, so the caller sets its format.
        /// </summary>
        public string nextDueDate { get; set; }

        /// <summary>
        /// value is a non-nullable decimal. An update that leaves it unset sends 0 under default
        /// settings instead of leaving the amount out.
        /// </summary>
        public decimal value { get; set; }
        
        public string cycle { get; set; }

        public string description { get; set; }

        /// <summary>
        /// updatePendingPayments is a plain bool, so under default settings it goes out as false
        /// unless set to true.
        /// </summary>
        public bool updatePendingPayments { get; set; }


        /// <summary>
        /// Nested blocks left null are written as null unless the serializer skips nulls.
        /// </summary>
        public SubscriptionUpdateDiscountRequest discount { get; set; }

        public SubscriptionUpdateFineRequest fine { get; set; }

        public SubscriptionUpdateInterestRequest interest { get; set; }
    }

    public class SubscriptionUpdateDiscountResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        [Newtonsoft.Json.JsonProperty("dueDateLimitDays")]
        public int DueDateLimitDays { get; set; }
    }

    public class SubscriptionUpdateFineResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }
    }

    public class SubscriptionUpdateInterestResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// Result of the update. Every key is pinned with JsonProperty, and absent keys leave nulls,
    /// zeros or false.
    /// </summary>
    public class SubscriptionUpdateResponse
    {

        [Newtonsoft.Json.JsonProperty("object")]
        public string Object { get; set; }

        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("dateCreated")]
        public string DateCreated { get; set; }

        [Newtonsoft.Json.JsonProperty("customer")]
        public string Customer { get; set; }

        [Newtonsoft.Json.JsonProperty("paymentLink")]
        public string PaymentLink { get; set; }

        [Newtonsoft.Json.JsonProperty("billingType")]
        public string BillingType { get; set; }

        [Newtonsoft.Json.JsonProperty("cycle")]
        public string Cycle { get; set; }

        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        [Newtonsoft.Json.JsonProperty("nextDueDate")]
        public string NextDueDate { get; set; }

        [Newtonsoft.Json.JsonProperty("description")]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonProperty("status")]
        public string Status { get; set; }

        [Newtonsoft.Json.JsonProperty("discount")]
        public SubscriptionUpdateDiscountResponse Discount { get; set; }

        [Newtonsoft.Json.JsonProperty("fine")]
        public SubscriptionUpdateFineResponse Fine { get; set; }

        [Newtonsoft.Json.JsonProperty("interest")]
        public SubscriptionUpdateInterestResponse Interest { get; set; }

        [Newtonsoft.Json.JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }
}
