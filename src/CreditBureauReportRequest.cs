/*
 * Shapes for asking for a credit bureau report, reading one back and listing reports. The request
 * and the read response hold the same fields, with only the response adding the id. Neither
 * derives from BaseAsaasRequest.
 */
using Newtonsoft.Json;
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Asks a credit bureau report on a customer or a CPF/CNPJ.
    /// </summary>
    public class CreditBureauReportRequest
    {
        /// <summary>
        /// The date is nullable, so when unset it is dropped from a body written with null-ignoring
        /// settings instead of being sent as a default date.
        /// </summary>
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

    public class CreditBureauReportResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    public class CreditBureauReportGetResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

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

    /// <summary>
    /// Period of the reports to list, as yyyy-MM-dd text.
    /// </summary>
    public class CreditBureauReportListRequest : GetListRequest
    {
        /// <summary>
        /// As a list filter this goes into the query string through GetQueryString, where a null
        /// date is left out. Offset and Limit are ints, so they always appear, as 0 when unset.
        /// </summary>
        [JsonProperty("startDate")]
        public string StartDate { get; set; }

        [JsonProperty("endDate")]
        public string EndDate { get; set; }
    }
}
