/*
 * Shapes for fetching the charges of a subscription. The request names the subscription by id and
 * adds offset, limit and status. The response type holds the fields of a single record: amount,
 * cycle, dates, status, and discount, fine and interest blocks. Every key is pinned with
 * JsonProperty, so property names can change without changing the JSON.
 */
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    public class SubscriptionPaymentGetRequest
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Offset and Limit are ints and are written as 0 when unset under default settings. Status
        /// stays null when no status is given.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("offset")]
        public int Offset { get; set; }

        [Newtonsoft.Json.JsonProperty("limit")]
        public int Limit { get; set; }

        [Newtonsoft.Json.JsonProperty("status")]
        public string Status { get; set; }
    }

    public class SubscriptionPaymentDiscountResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        [Newtonsoft.Json.JsonProperty("dueDateLimitDays")]
        public int DueDateLimitDays { get; set; }
    }

    public class SubscriptionPaymentFineResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }
    }

    public class SubscriptionPaymentInterestResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// Despite its name, this type has no paging counters and no data array, only the fields of one
    /// record.
    /// </summary>
    public class SubscriptionPaymentListResponse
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

        /// <summary>
        /// Each nested block is null when its key is absent from the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("discount")]
        public SubscriptionPaymentDiscountResponse Discount { get; set; }

        [Newtonsoft.Json.JsonProperty("fine")]
        public SubscriptionPaymentFineResponse Fine { get; set; }

        [Newtonsoft.Json.JsonProperty("interest")]
        public SubscriptionPaymentInterestResponse Interest { get; set; }

        [Newtonsoft.Json.JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }
}
