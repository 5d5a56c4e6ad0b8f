using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Municipal services whose description matches the text asked.
    /// </summary>
    public class InvoiceServicesListResponse : ListPagedResponse<InvoiceServiceResponse>
    {
    }

    public class InvoiceServiceResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
