namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Invoice settings for a subscription. The lowercase names are sent as the keys.
    /// </summary>
    public class SubscriptionConfigurationCreateRequest
    {
        public string municipalServiceId { get; set; }

        public string municipalServiceCode { get; set; }

        public string municipalServiceName { get; set; }

        /// <summary>
        /// Whole numbers only. Any fractional amount can't be represented here.
        /// </summary>
        public int deductions { get; set; }

        public string invoiceCreationPeriod { get; set; }

        /// <summary>
        /// Sent as a string, while the get response reads the same setting as an int.
        /// </summary>
        public string daysBeforeDueDate { get; set; }

        /// <summary>
        /// Also a string here, while the get response reads it as a bool.
        /// </summary>
        public string receivedOnly { get; set; }

        public string observations { get; set; }

        public string eEffectiveDatePeriod { get; set; }

        public SubscriptionConfigurationTaxesCreateRequest taxes { get; set; }
    }

    /// <summary>
    /// Holds no members, so whatever the gateway returns for this key is deserialized into an empty
    /// object.
    /// </summary>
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

        public int deductions { get; set; }

        public string invoiceCreationPeriod { get; set; }

        public int daysBeforeDueDate { get; set; }

        public bool receivedOnly { get; set; }

        public string observations { get; set; }

        public SubscriptionConfigurationTaxesCreateRequest taxes { get; set; }
    }

    /// <summary>
    /// Tax rates as ints. A fractional rate cannot be held in these fields.
    /// </summary>
    public class SubscriptionConfigurationTaxesCreateRequest
    {
        public bool retainIss { get; set; }

        public int cofins { get; set; }

        public int csll { get; set; }

        public int inss { get; set; }

        public int ir { get; set; }

        public int pis { get; set; }

        public int iss { get; set; }
    }

    public class SubscriptionConfigurationGetRequest
    {
    }

    /// <summary>
    /// Saved invoice settings. The enum property serializes under its own name, not under a
    /// camel-case key.
    /// </summary>
    public class SubscriptionConfigurationGetResponse
    {
        public int deductions { get; set; }

        public EnumEffectiveDatePeriod EnumEffectiveDatePeriod { get; set; }

        public bool receivedOnly { get; set; }

        public int daysBeforeDueDate { get; set; }

        public string observations { get; set; }

        public SubscriptionConfigurationTaxesGetResponse taxes { get; set; }
    }

    public class SubscriptionConfigurationTaxesGetResponse
    {
        public bool retainIss { get; set; }

        public int cofins { get; set; }

        public int csll { get; set; }

        public int inss { get; set; }

        public int ir { get; set; }

        public int pis { get; set; }

        public int iss { get; set; }
    }

    public class SubscriptionConfigurationRemoveResponse
    {
        public string id { get; set; }

        public bool deleted { get; set; }
    }
}
