/*
 * Holds two Newtonsoft-mapped reply shapes for the checkout appearance: one returned after an
 * update and one returned when the configuration is read. They differ only in their color keys:
 * the update reply reads logoBackgroundColor and infoBackgroundColor, and the read reply uses
 * primaryColor and secondaryColor.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace CYBEREL.DomainService.Payments.Asaas
{

    /// <summary>
    /// In Asaas response model to update payment checkout configuration.
    /// </summary>
    public class PaymentCheckoutConfigUpdateResponse
    {
        [JsonProperty("object")]
        public string Object { get; set; }
        [JsonProperty("logoBackgroundColor")]
        public string LogoBackgroundColor { get; set; }
        [JsonProperty("infoBackgroundColor")]
        public string InfoBackgroundColor { get; set; }
        [JsonProperty("fontColor")]
        public string FontColor { get; set; }
        /// <summary>
        /// Enabled is a plain bool, so a missing key reads as false.
        /// </summary>
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
        [JsonProperty("logoUrl")]
        public string LogoUrl { get; set; }
        [JsonProperty("observations")]
        public string Observations { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
    }
    /// <summary>
    /// In Asaas response model to get payment checkout configuration.
    /// </summary>
    public class PaymentCheckoutConfigResponse
    {
        [JsonProperty("object")]
        public string Object { get; set; }
        /// <summary>
        /// Reading an update reply into this type leaves PrimaryColor and SecondaryColor null,
        /// because its color keys are different.
        /// </summary>
        [JsonProperty("primaryColor")]
        public string PrimaryColor { get; set; }
        [JsonProperty("secondaryColor")]
        public string SecondaryColor { get; set; }
        [JsonProperty("fontColor")]
        public string FontColor { get; set; }
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
        [JsonProperty("logoUrl")]
        public string LogoUrl { get; set; }
        [JsonProperty("observations")]
        public string Observations { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
