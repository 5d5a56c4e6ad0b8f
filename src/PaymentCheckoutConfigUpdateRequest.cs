using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace CYBEREL.DomainService.Payments.Asaas
{

    /// <summary>
    /// Request model for updating payment checkout configuration. 
    /// </summary>
    public class PaymentCheckoutConfigUpdateRequest
    {
        /// <summary>
        /// Color of the logo top background.
        /// </summary>
        [JsonProperty("logoBackgroundColor")]
        public string LogoBackgroundColor { get; set; }
        /// <summary>
        /// Color of the information fields background.
        /// </summary>
        [JsonProperty("infoBackgroundColor")]
        public string InfoBackgroundColor { get; set; }
        /// <summary>
        /// Font color.
        /// </summary>
        [JsonProperty("fontColor")] 
        public string FontColor { get; set; }
        /// <summary>
        /// Indicates if the checkout is enabled.
        /// </summary>
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
        /// <summary>
        /// The logo.
        /// </summary>
        [JsonProperty("logoFile")]
        public string logoFile { get; set; }
    }
    
    
}
