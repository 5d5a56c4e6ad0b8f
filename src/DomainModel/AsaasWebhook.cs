/*
 * Local row for one webhook setting of an account. The gateway id and sync state come from
 * BaseEntityAsaas.
 */
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    /// <summary>
    /// Webhook configuration of an account; Type is DEFAULT or INVOICE.
    /// </summary>
    public class AsaasWebhook : BaseEntityAsaas
    {
        /// <summary>
        /// Has no JsonProperty, so Newtonsoft writes it as "Type". On read, Newtonsoft matches
        /// names case-insensitively, so a "type" field in the JSON would still fill it.
        /// </summary>
        public string Type { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// Non-nullable bools, so a missing field reads as false.
        /// </summary>
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("interrupted")]
        public bool Interrupted { get; set; }

        [JsonProperty("apiVersion")]
        public int ApiVersion { get; set; }

        [JsonProperty("authToken")]
        public string AuthToken { get; set; }
    }
}
