/*
 * Carries one city's code, name, district and state as text, each bound from the camel-case JSON
 * key named in its JsonProperty.
 */
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasCity : BaseEntityAsaas
    {
        [JsonProperty("ibgeCode")]
        public string IbgeCode { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("districtCode")]
        public string DistrictCode { get; set; }

        [JsonProperty("district")]
        public string District { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }
    }
}
