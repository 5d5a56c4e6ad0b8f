using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Taxes model for Asaas invoice response.
    /// </summary>
    public class InvoiceTaxesResponse
    {
        /// <summary>
        /// Indicates whether ISS will be withheld by the service recipient.
        /// </summary>
        [JsonProperty("retainIss")]
        public bool RetainIss { get; set; }
        /// <summary>
        /// ISS rate, if applicable.
        /// </summary>
        [JsonProperty("iss")]
        public decimal Iss { get; set; }
        /// <summary>
        /// COFINS rate, if applicable.
        /// </summary>
        [JsonProperty("cofins")]
        public decimal Cofins { get; set; }
        /// <summary>
        /// CSLL rate, if applicable.
        /// </summary>
        [JsonProperty("csll")]
        public decimal Csll { get; set; }
        /// <summary>
        /// INSS rate, if applicable.
        /// </summary>
        [JsonProperty("inss")]
        public decimal Inss { get; set; }
        /// <summary>
        /// IR rate, if applicable.
        /// </summary>
        [JsonProperty("ir")]
        public decimal Ir { get; set; }

        /// <summary>
        /// PIS rate, if applicable.
        /// </summary>
        [JsonProperty("pis")]
        public decimal Pis { get; set; }
    }
}
