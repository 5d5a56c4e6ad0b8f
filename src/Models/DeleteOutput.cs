/*
 * Carries a deletion result, the deleted flag and the id, bound from JSON keys.
 */
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas.Models
{
    public class DeleteOutput
    {
        [JsonProperty("deleted")]
        public bool Deleted { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
