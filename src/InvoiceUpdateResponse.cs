/*
 * Covers both directions of an invoice update: InvoiceUpdateRootRequest, with its nested
 * InvoiceUpdateTaxesRequest, is the body sent, and the reply deserializes into
 * InvoiceUpdateResponse, with InvoiceUpdateTaxesResponse for the rates. The request types have no
 * JsonProperty attributes and use lowercase property names instead, so under default naming their
 * serialized keys match the camelCase keys that the response types map explicitly. The request
 * exposes only a subset of the response's fields: description, observations, amounts, date,
 * external reference and taxes.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Response model to update an invoice in Asaas.
    /// </summary>
    public class InvoiceUpdateResponse
    {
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
        /// Taxes here uses InvoiceUpdateTaxesResponse, whose keys and types match
        /// InvoiceTaxesResponse, and it stays null if "taxes" is absent.
        /// </summary>
        [JsonProperty("taxes")]
        public InvoiceUpdateTaxesResponse Taxes { get; set; }
        [JsonProperty("municipalServiceCode")]
        public string MunicipalServiceCode { get; set; }
        [JsonProperty("municipalServiceName")]
        public string MunicipalServiceName { get; set; }
    }

    public class InvoiceUpdateRootRequest
    {
        public string serviceDescription { get; set; }
        public string observations { get; set; }
        /// <summary>
        /// value and deductions are non-nullable, so under Newtonsoft's default settings an amount
        /// that was never set is still sent as 0 rather than left out.
        /// </summary>
        public decimal value { get; set; }
        /// <summary>
        /// Deductions is decimal here, as in the schedule request and every response.
        /// </summary>
        public decimal deductions { get; set; }
        /// <summary>
        /// effectiveDate is sent as whatever string is assigned, and no formatting or validation
        /// happens here.
        /// </summary>
        public string effectiveDate { get; set; }
        public string externalReference { get; set; }
        /// <summary>
        /// taxes is null unless assigned, and Newtonsoft's default settings write that as a JSON
        /// null.
        /// </summary>
        public InvoiceUpdateTaxesRequest taxes { get; set; }
    }


    /// <summary>
    /// Taxs model to update an invoice in Asaas.
    /// </summary>
    public class InvoiceUpdateTaxesRequest
    {
        /// <summary>
        /// retainIss defaults to false, so it must be set explicitly when ISS is to be withheld.
        /// </summary>
        public bool retainIss { get; set; }
        /// <summary>
        /// All rates are decimals, so a fractional rate such as 2.5 fits in any of them.
        /// </summary>
        public decimal iss { get; set; }
        public decimal cofins { get; set; }
        public decimal csll { get; set; }
        public decimal inss { get; set; }
        public decimal ir { get; set; }
        public decimal pis { get; set; }
    }
    /// <summary>
    /// Taxs model response to update an invoice in Asaas.
    /// </summary>
    public class InvoiceUpdateTaxesResponse
    {
        /// <summary>
        /// Unlike the request class above, the response maps its keys explicitly, so renaming these
        /// properties does not change the keys read.
        /// </summary>
        [JsonProperty("retainIss")]
        public bool RetainIss { get; set; }
        [JsonProperty("iss")]
        public decimal Iss { get; set; }
        [JsonProperty("cofins")]
        public decimal Cofins { get; set; }
        [JsonProperty("csll")]
        public decimal Csll { get; set; }
        [JsonProperty("inss")]
        public decimal Inss { get; set; }
        [JsonProperty("ir")]
        public decimal Ir { get; set; }
        [JsonProperty("pis")]
        public decimal Pis { get; set; }
    }
}
