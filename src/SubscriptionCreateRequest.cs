/*
 * Request and result shapes for creating a subscription. The request carries the customer, billing
 * type, due date, amount, cycle and description, plus optional discount, fine and interest blocks.
 * The result echoes these and adds an id, status, payment link and deleted flag. The request types
 * carry no JSON attributes, so their keys depend on the property names and the serializer settings
 * in use. Every result property is pinned to a lowercase key.
 */
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    public class SubscriptionCreateDiscountResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        [Newtonsoft.Json.JsonProperty("dueDateLimitDays")]
        public int DueDateLimitDays { get; set; }
    }
    /// <summary>
    /// Unlike the result type, this has no JsonProperty attributes. Value and DueDateLimitDays go
    /// out under whatever names the serializer settings produce from these PascalCase names.
    /// </summary>
    public class SubscriptionCreateDiscountRequest
    {
        public decimal Value { get; set; }

        public int DueDateLimitDays { get; set; }
    }

    public class SubscriptionCreateFineRequest
    {
        public decimal Value { get; set; }
    }
    public class SubscriptionCreateFineResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }
    }
    public class SubscriptionCreateInterestRequest
    {
        public decimal Value { get; set; }
    }
    public class SubscriptionCreateInterestResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }
    }
    /// <summary>
    /// Extends its base request type. NextDueDate is a string, so the date format is whatever the
    /// caller puts in it.
    /// </summary>
    public class SubscriptionCreateRequest : BaseAsaasRequest
    {
        public string Customer { get; set; }
        public string BillingType { get; set; }
        public string NextDueDate { get; set; }
        /// <summary>
        /// Value is a non-nullable decimal, so an amount that is never set goes out as 0 under
        /// default serializer settings.
        /// </summary>
        public decimal Value { get; set; }
        public string Cycle { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Any of these optional blocks left null is written as null unless the serializer skips
        /// nulls.
        /// </summary>
        public SubscriptionCreateDiscountRequest Discount { get; set; }
        public SubscriptionCreateFineRequest Fine { get; set; }
        public SubscriptionCreateInterestRequest Interest { get; set; }
    }

    public class SubscriptionCreateResponse
    {
        [Newtonsoft.Json.JsonProperty("object")]
        public string Object { get; set; }

        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Dates stay strings, so nothing is parsed on read, and a malformed date does not fail
        /// deserialization.
        /// </summary>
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
        public SubscriptionCreateDiscountResponse Discount { get; set; }

        [Newtonsoft.Json.JsonProperty("fine")]
        public SubscriptionCreateFineResponse Fine { get; set; }

        [Newtonsoft.Json.JsonProperty("interest")]
        public SubscriptionCreateInterestResponse Interest { get; set; }

        /// <summary>
        /// Deleted stays false when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }
}
