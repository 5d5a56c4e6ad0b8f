/*
 * Records a credit bureau report: when it was created, the document number and customer it
 * concerns, its state and a download URL, all bound from named JSON keys. DateCreated is nullable,
 * so a missing date stays null.
 */
using Newtonsoft.Json;
using System;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasCreditBureauReport : BaseEntityAsaas
    {
        [JsonProperty("dateCreated")]
        public DateTime? DateCreated { get; set; }

        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("customer")]
        public string Customer { get; set; }

        [JsonProperty("downloadUrl")]
        public string DownloadUrl { get; set; }
    }
}
