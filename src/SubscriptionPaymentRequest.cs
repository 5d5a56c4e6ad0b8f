/*
 * Shapes for creating a subscription charged to a credit card and for reading the result. The
 * request joins the usual subscription fields with a raw card block, a holder-details block, a
 * token string and a remote IP, and its cycle is an enum written by name. The response mirrors the
 * subscription fields but keeps the cycle and dates as strings. The card and holder types use
 * lowercase names with no attributes, while the request and response properties are pinned to
 * lowercase keys. Discount, fine and interest each have separate request and response types with
 * the same members.
 */
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Every card field is a string, so leading zeros, as in an expiry month of "05", are kept and
    /// go out as JSON strings.
    /// </summary>
    public class SubscriptionCreditCard
    {
        public string holderName { get; set; }

        public string number { get; set; }

        public string expiryMonth { get; set; }

        public string expiryYear { get; set; }

        public string ccv { get; set; }
    }

    public class SubscriptionCreditCardDiscountRequest
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        [Newtonsoft.Json.JsonProperty("dueDateLimitDays")]
        public int DueDateLimitDays { get; set; }
    }

    public class SubscriptionCreditCardFineRequest
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }
    }


    /// <summary>
    /// Holder details are all strings with no attributes, so each key is the property name as
    /// written. Nothing here checks the format of values such as cpfCnpj or postalCode.
    /// </summary>
    public class SubscriptionCreditCardHolderInfoRequest
    {
        public string name { get; set; }

        public string email { get; set; }

        public string cpfCnpj { get; set; }

        public string postalCode { get; set; }

        public string addressNumber { get; set; }

        public string addressComplement { get; set; }

        public string phone { get; set; }

        public string mobilePhone { get; set; }
    }

    public class SubscriptionCreditCardInterestRequest
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// Every key is pinned, so renaming a property leaves the JSON unchanged.
    /// </summary>
    public class SubscriptionCreditCardRequest
    {
        [Newtonsoft.Json.JsonProperty("customer")]
        public string Customer { get; set; }

        /// <summary>
        /// BillingType is free text, whereas the cycle comes from an enum.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("billingType")]
        public string BillingType { get; set; }

        [Newtonsoft.Json.JsonProperty("nextDueDate")]
        public string NextDueDate { get; set; }

        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        /// <summary>
        /// An enum mapped to "cycle", written by its name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cycle")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public EnumSubscriptionCycle EnumSubscriptionCycle { get; set; }

        [Newtonsoft.Json.JsonProperty("description")]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonProperty("discount")]
        public SubscriptionCreditCardDiscountRequest Discount { get; set; }

        [Newtonsoft.Json.JsonProperty("fine")]
        public SubscriptionCreditCardFineRequest Fine { get; set; }

        [Newtonsoft.Json.JsonProperty("interest")]
        public SubscriptionCreditCardInterestRequest Interest { get; set; }

        /// <summary>
        /// CreditCard, CreditCardHolderInfo and CreditCardToken are separate keys. Any of them left
        /// null is written as null unless the serializer skips nulls.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("creditCard")]
        public SubscriptionCreditCard CreditCard { get; set; }

        [Newtonsoft.Json.JsonProperty("creditCardHolderInfo")]
        public SubscriptionCreditCardHolderInfoRequest CreditCardHolderInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("creditCardToken")]
        public string CreditCardToken { get; set; }

        /// <summary>
        /// RemoteIp is a plain string, and no address format is checked here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteIp")]
        public string RemoteIp { get; set; }
    }

    /// <summary>
    /// Reads cycle back as a plain string, not as the enum the request uses, so comparing the two
    /// needs a conversion between name and enum.
    /// </summary>
    public class SubscriptionCreditCardResponse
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
        /// The discount, fine and interest response types are declared below and hold the same
        /// members as their request counterparts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("discount")]
        public SubscriptionCreditCardDiscountResponse Discount { get; set; }

        [Newtonsoft.Json.JsonProperty("fine")]
        public SubscriptionCreditCardFineResponse Fine { get; set; }

        [Newtonsoft.Json.JsonProperty("interest")]
        public SubscriptionCreditCardInterestResponse Interest { get; set; }

        /// <summary>
        /// Deleted reads false when its key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }

    public class SubscriptionCreditCardDiscountResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        [Newtonsoft.Json.JsonProperty("dueDateLimitDays")]
        public int DueDateLimitDays { get; set; }
    }

    public class SubscriptionCreditCardFineResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }
    }

    public class SubscriptionCreditCardInterestResponse
    {
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }
    }
}
