/*
 * Newtonsoft.Json shapes for an account's webhook settings: one body to update them, a short
 * answer after an update, and the full settings as read back.
 */
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Webhook settings of the account that the request chooses. Lowercase names match the
    /// payload keys.
    /// </summary>
    public class WebhookUpdateRequest : BaseAsaasRequest
    {
        public string url { get; set; }

        public string email { get; set; }

        /// <summary>
        /// Plain bools, so a request whose fields are never set carries false for both, and
        /// apiVersion carries 0.
        /// </summary>
        public bool enabled { get; set; }

        public bool interrupted { get; set; }

        public int apiVersion { get; set; }

        public string authToken { get; set; }
    }

    /// <summary>
    /// Reads only url and enabled from the update answer; the other keys are skipped.
    /// </summary>
    public class WebhookUpdateResponse
    {
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
    }

    public class WebhookGetResponse
    {
        [JsonProperty("object")]
        public string Object { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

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
