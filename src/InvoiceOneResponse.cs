/*
 * Deserializes the reply for a single invoice into InvoiceOneResponse through Newtonsoft key
 * attributes, and its taxes land in the shared InvoiceTaxesResponse type. InvoiceOneTaxesResponse
 * declares the same seven tax keys with the same types, so a taxes object read into either type
 * yields the same values. Amounts and rates are decimals, and the remaining fields are strings
 * taken as they arrive.
 */
using Newtonsoft.Json;
using System;
using System.Text.Json.Serialization;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Invoice response model for a specific ID.
    /// </summary>
    public class InvoiceOneResponse
    {
        /// <summary>
        /// The attribute makes Newtonsoft write the key as lowercase "object" instead of the
        /// property name Object.
        /// </summary>
        [JsonProperty("object")]
        public string Object { get; set; }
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
        /// Value and Deductions are decimals, so an amount such as 12.50 keeps its exact cents, and
        /// a missing key leaves 0.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }
        [JsonProperty("deductions")]
        public decimal Deductions { get; set; }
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
        /// Taxes is typed as InvoiceTaxesResponse rather than InvoiceOneTaxesResponse, and both
        /// read the same keys; it is null when the payload omits "taxes".
        /// </summary>
        [JsonProperty("taxes")]
        public InvoiceTaxesResponse Taxes { get; set; }
        [JsonProperty("municipalServiceCode")]
        public string MunicipalServiceCode { get; set; }
        [JsonProperty("municipalServiceName")]
        public string MunicipalServiceName { get; set; }
    }
    /// <summary>
    /// RetainIss is a bool, so a missing "retainIss" key reads as false, and each of the six rates
    /// defaults to 0 when absent.
    /// </summary>
    public class InvoiceOneTaxesResponse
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
