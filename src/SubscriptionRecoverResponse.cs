/*
 * Result shapes for a single subscription: customer, billing type, cycle, amount, dates, status, a
 * deleted flag, and discount, fine and interest blocks. Unlike the fine and interest results in
 * the other subscription shapes, these two carry a type string alongside the value. Every key is
 * pinned with JsonProperty, and the dates stay strings.
 */
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    public class SubscriptionRecoverDiscountResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        [Newtonsoft.Json.JsonProperty("dueDateLimitDays")]
        public int DueDateLimitDays { get; set; }
    }

    public class SubscriptionRecoverFineResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        /// <summary>
        /// Type is free text and null when its key is absent. Nothing here restricts its values.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public string Type { get; set; }
    }

    public class SubscriptionRecoverInterestResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        [Newtonsoft.Json.JsonProperty("type")]
        public string Type { get; set; }
    }

    public class SubscriptionRecoverResponse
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

        /// <summary>
        /// Value is a decimal, so cents are kept. A missing key reads 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        [Newtonsoft.Json.JsonProperty("nextDueDate")]
        public string NextDueDate { get; set; }

        [Newtonsoft.Json.JsonProperty("description")]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Discount, Fine and Interest are null when their keys are absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("discount")]
        public SubscriptionRecoverDiscountResponse Discount { get; set; }

        [Newtonsoft.Json.JsonProperty("fine")]
        public SubscriptionRecoverFineResponse Fine { get; set; }

        [Newtonsoft.Json.JsonProperty("interest")]
        public SubscriptionRecoverInterestResponse Interest { get; set; }

        [Newtonsoft.Json.JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }
}
