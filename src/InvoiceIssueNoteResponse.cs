/*
 * Maps one issued-invoice reply from JSON onto InvoiceIssueNoteResponse through Newtonsoft key
 * attributes, with a nested InvoiceTaxesResponse for the rates. Every field is a string except the
 * two decimal amounts, so identifiers, statuses, links and dates arrive as raw text.
 */
using Newtonsoft.Json;
using System;
using System.Text.Json.Serialization;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Invoice issue note response model.
    /// </summary>
    public class InvoiceIssueNoteResponse
    {
        [JsonProperty("object")]
        public string Object { get; set; }
        /// <summary>
        /// Id, Status and the other string fields become null when their key is absent, so check
        /// them before use.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("customer")]
        public string Customer { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("statusDescription")]
        public string StatusDescription { get; set; }
        [JsonProperty("serviceDescription")]
        public string ServiceDescription { get; set; }
        [JsonProperty("pdfUrl")]
        public string PdfUrl { get; set; }
        [JsonProperty("xmlUrl")]
        public string XmlUrl { get; set; }
        [JsonProperty("rpsSerie")]
        public string RpsSerie { get; set; }
        [JsonProperty("rpsNumber")]
        public string RpsNumber { get; set; }
        [JsonProperty("number")]
        public string Number { get; set; }
        [JsonProperty("validationCode")]
        public string ValidationCode { get; set; }
        /// <summary>
        /// Value is a non-nullable decimal: a missing key leaves 0, and an explicit JSON null makes
        /// Newtonsoft raise a conversion error.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }
        /// <summary>
        /// Deductions is decimal, so a fractional amount in the payload keeps its cents.
        /// </summary>
        [JsonProperty("deductions")]
        public decimal Deductions { get; set; }
        /// <summary>
        /// EffectiveDate is not parsed, so any date format in the payload is kept verbatim.
        /// </summary>
        [JsonProperty("effectiveDate")]
        public string EffectiveDate { get; set; }
        [JsonProperty("observations")]
        public string Observations { get; set; }
        [JsonProperty("estimatedTaxesDescription")]
        public string EstimatedTaxesDescription { get; set; }
        [JsonProperty("payment")]
        public string Payment { get; set; }
        [JsonProperty("installment")]
        public string Installment { get; set; }
        [JsonProperty("externalReference")]
        public string ExternalReference { get; set; }
        /// <summary>
        /// Taxes deserializes into InvoiceTaxesResponse.
        /// </summary>
        [JsonProperty("taxes")]
        public InvoiceTaxesResponse Taxes { get; set; }
        [JsonProperty("municipalServiceCode")]
        public string MunicipalServiceCode { get; set; }
        [JsonProperty("municipalServiceName")]
        public string MunicipalServiceName { get; set; }
    }
}
