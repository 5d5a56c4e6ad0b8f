/*
 * Holds one notification setting for a customer: the event, whether it is on, which channels reach
 * the provider and the customer, the schedule offset and a deleted flag.
 */
using Newtonsoft.Json;
using CYBEREL.DomainService.Payments.Asaas.Enuns;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasNotification : BaseEntityAsaas
    {
        [JsonProperty("customer")]
        public string Customer { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("emailEnabledForProvider")]
        public bool EmailEnabledForProvider { get; set; }

        [JsonProperty("smsEnabledForProvider")]
        public bool SmsEnabledForProvider { get; set; }

        /// <summary>
        /// The two Whatsapp flags have no JsonProperty. With default settings, Newtonsoft.Json
        /// still binds them case-insensitively on read but writes their C# names.
        /// </summary>
        public bool WhatsappEnabledForProvider { get; set; }

        [JsonProperty("emailEnabledForCustomer")]
        public bool EmailEnabledForCustomer { get; set; }

        [JsonProperty("smsEnabledForCustomer")]
        public bool SmsEnabledForCustomer { get; set; }

        public bool WhatsappEnabledForCustomer { get; set; }

        [JsonProperty("phoneCallEnabledForCustomer")]
        public bool PhoneCallEnabledForCustomer { get; set; }

        [JsonProperty("event")]
        public string Event { get; set; }

        /// <summary>
        /// A local enum beside the text Event; nothing here keeps the two in step.
        /// </summary>
        public EnumNotification EnumNotification { get; set; }


        [JsonProperty("scheduleOffset")]
        public int ScheduleOffset { get; set; }

        [JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }
}
