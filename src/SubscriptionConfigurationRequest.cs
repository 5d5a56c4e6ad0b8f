/*
 * Data shapes for the settings that attach service, deduction, tax and timing details to a
 * subscription: a create request with a taxes block, the create and read results, and a removal
 * result. The request uses lowercase property names with no JSON attributes, so each key follows
 * its property name as written. The read result has its own taxes type with the same members as
 * the request's taxes type.
 */
namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Sent to create the settings. Because no key is pinned with JsonProperty, renaming a property
    /// changes the key that goes out.
    /// </summary>
    public class SubscriptionConfigurationCreateRequest
    {
        public string municipalServiceId { get; set; }

        public string municipalServiceCode { get; set; }

        public string municipalServiceName { get; set; }

        /// <summary>
        /// A decimal, so a fractional amount keeps its cents.
        /// </summary>
        public decimal deductions { get; set; }

        public string invoiceCreationPeriod { get; set; }

        /// <summary>
        /// daysBeforeDueDate and receivedOnly are strings here, but the create result types the
        /// same keys as int and bool. A value such as "5" or "true" set here goes out as a JSON
        /// string, not as a number or a boolean.
        /// </summary>
        public string daysBeforeDueDate { get; set; }

        public string receivedOnly { get; set; }

        public string observations { get; set; }

        public string effectiveDatePeriod { get; set; }

        /// <summary>
        /// If taxes is left null, the key is written as null unless the serializer is set to skip
        /// nulls.
        /// </summary>
        public SubscriptionConfigurationTaxesCreateRequest taxes { get; set; }
    }

    public class MunicipalServiceIdResponse
    {

    }

    public class DaysBeforeDueDateResponse
    {

    }

    public class ReceivedOnlyResponse
    {

    }
    /// <summary>
    /// Creation result. The taxes field reuses the request type.
    /// </summary>
    public class SubscriptionConfigurationCreateResponse
    {
        public string municipalServiceId { get; set; }

        public string municipalServiceCode { get; set; }

        public string municipalServiceName { get; set; }

        public decimal deductions { get; set; }

        public string invoiceCreationPeriod { get; set; }

        /// <summary>
        /// These are read as int and bool. An absent key gives 0 or false, which cannot be told
        /// apart from a sent 0 or false.
        /// </summary>
        public int daysBeforeDueDate { get; set; }

        public bool receivedOnly { get; set; }

        public string observations { get; set; }

        public SubscriptionConfigurationTaxesCreateRequest taxes { get; set; }
    }

    /// <summary>
    /// Tax rates as decimals, so a fractional rate is held as sent.
    /// </summary>
    public class SubscriptionConfigurationTaxesCreateRequest
    {
        public bool retainIss { get; set; }

        public decimal cofins { get; set; }

        public decimal csll { get; set; }

        public decimal inss { get; set; }

        public decimal ir { get; set; }

        public decimal pis { get; set; }

        public decimal iss { get; set; }
    }

    public class SubscriptionConfigurationGetRequest
    {
    }

    /// <summary>
    /// Saved invoice settings. The enum property is read from the gateway's effectiveDatePeriod
    /// key.
    /// </summary>
    public class SubscriptionConfigurationGetResponse
    {
        public decimal deductions { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveDatePeriod")]
        public EnumEffectiveDatePeriod EnumEffectiveDatePeriod { get; set; }

        public bool receivedOnly { get; set; }

        public int daysBeforeDueDate { get; set; }

        public string observations { get; set; }

        /// <summary>
        /// taxes uses its own read type, whose members match the taxes request type one for one.
        /// </summary>
        public SubscriptionConfigurationTaxesGetResponse taxes { get; set; }
    }

    public class SubscriptionConfigurationTaxesGetResponse
    {
        public bool retainIss { get; set; }

        public decimal cofins { get; set; }

        public decimal csll { get; set; }

        public decimal inss { get; set; }

        public decimal ir { get; set; }

        public decimal pis { get; set; }

        public decimal iss { get; set; }
    }

    /// <summary>
    /// Holds only an id and a deleted flag. deleted reads false when its key is absent.
    /// </summary>
    public class SubscriptionConfigurationRemoveResponse
    {
        public string id { get; set; }

        public bool deleted { get; set; }
    }
}
