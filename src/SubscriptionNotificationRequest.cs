/*
 * Shapes for reading notification settings tied to a customer. There are two types with the same
 * twelve members, each mapping lowercase keys to an id, channel flags, an event name, a schedule
 * offset and a deleted flag. The two share no base type, so any change to one shape has to be
 * repeated by hand in the other. Every key is pinned with JsonProperty, so property names can
 * change without changing the JSON.
 */
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    public class NotificationReceivedResponse
    {
        [Newtonsoft.Json.JsonProperty("object")]
        public string Object { get; set; }

        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("customer")]
        public string Customer { get; set; }

        /// <summary>
        /// Enabled and the per-channel flags are plain bools. An absent key reads as false, the
        /// same as an explicit false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [Newtonsoft.Json.JsonProperty("emailEnabledForProvider")]
        public bool EmailEnabledForProvider { get; set; }

        [Newtonsoft.Json.JsonProperty("smsEnabledForProvider")]
        public bool SmsEnabledForProvider { get; set; }

        [Newtonsoft.Json.JsonProperty("emailEnabledForCustomer")]
        public bool EmailEnabledForCustomer { get; set; }

        [Newtonsoft.Json.JsonProperty("smsEnabledForCustomer")]
        public bool SmsEnabledForCustomer { get; set; }

        [Newtonsoft.Json.JsonProperty("phoneCallEnabledForCustomer")]
        public bool PhoneCallEnabledForCustomer { get; set; }

        /// <summary>
        /// Event is kept as free text, so no enum limits which event names are accepted on read.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("event")]
        public string Event { get; set; }

        /// <summary>
        /// ScheduleOffset reads 0 when its key is absent, which cannot be told apart from a sent 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("scheduleOffset")]
        public int ScheduleOffset { get; set; }

        [Newtonsoft.Json.JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }

    public class NotificationOverdueResponse
    {
        [Newtonsoft.Json.JsonProperty("object")]
        public string Object { get; set; }

        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("customer")]
        public string Customer { get; set; }

        [Newtonsoft.Json.JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [Newtonsoft.Json.JsonProperty("emailEnabledForProvider")]
        public bool EmailEnabledForProvider { get; set; }

        [Newtonsoft.Json.JsonProperty("smsEnabledForProvider")]
        public bool SmsEnabledForProvider { get; set; }

        [Newtonsoft.Json.JsonProperty("emailEnabledForCustomer")]
        public bool EmailEnabledForCustomer { get; set; }

        [Newtonsoft.Json.JsonProperty("smsEnabledForCustomer")]
        public bool SmsEnabledForCustomer { get; set; }

        [Newtonsoft.Json.JsonProperty("phoneCallEnabledForCustomer")]
        public bool PhoneCallEnabledForCustomer { get; set; }

        [Newtonsoft.Json.JsonProperty("event")]
        public string Event { get; set; }

        [Newtonsoft.Json.JsonProperty("scheduleOffset")]
        public int ScheduleOffset { get; set; }

        [Newtonsoft.Json.JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }
}
