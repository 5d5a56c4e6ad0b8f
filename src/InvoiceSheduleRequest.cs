using Newtonsoft.Json;
using System;
using System.Text.Json.Serialization;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Request model to schedule a new invoice.
    /// </summary>
    public class InvoiceSheduleRequest
    {
        /// <summary>
        /// Identifier to which the invoice belongs.
        /// </summary>
        [JsonProperty("payment")]
        public string Payment { get; set; }
        /// <summary>
        /// Installment number if the invoice is from an installment payment.
        /// </summary>
        [JsonProperty("installment")]
        public string Installment { get; set; }
        /// <summary>
        /// Description that will be used in the generation of the NFSe.
        /// </summary>
        [JsonProperty("serviceDescription")]
        public string ServiceDescription { get; set; }
        /// <summary>
        /// NFSe Note.
        /// </summary>
        [JsonProperty("observations")]
        public string Observations { get; set; }
        /// <summary>
        /// The amount of the note to be issued.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }
        /// <summary>
        /// Amount to be deducted from the invoice.
        /// </summary>
        [JsonProperty("deductions")]
        public decimal Deductions { get; set; } 
        /// <summary>The date on which the payment / invoice will be recorded.</summary>
        [JsonProperty("effectiveDate")]
        public string EffectiveDate { get; set; }
        /// <summary>
        /// Your invoice identifier in your system.
        /// </summary>
        [JsonProperty("externalReference")]
        public string ExternalReference { get; set; }
        /// <summary>
        /// Taxes is optional in the object graph; leaving it null sends a null taxes field or omits
        /// it, depending on serializer settings.
        /// </summary>
        [JsonProperty("taxes")]
        public InvoiceSheduleTaxesRequest Taxes { get; set; }
        /// <summary>
        /// Service ID in your municipality.
        /// </summary>  
        [JsonProperty("municipalServiceId")]
        public string MunicipalServiceId { get; set; }
        /// <summary>
        /// Service code in your municipality.
        /// </summary>
        [JsonProperty("municipalServiceCode")]
        public string MunicipalServiceCode { get; set; }
        /// <summary>
        /// Service Name in your municipality.
        /// </summary>
        [JsonProperty("municipalServiceName")]
        public string MunicipalServiceName { get; set; }
    }
    /// <summary>
    /// Response model for the invoice scheduled in Asaas.
    /// </summary>
    public class InvoiceSheduleResponse  
    {
        /// <summary>
        /// Shape of the gateway's reply to scheduling, repeated field for field in the update,
        /// single, list and issue-note responses.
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
        /// Value is decimal to keep cents exact, and so is Deductions.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }
        /// <summary>
        /// Deductions is decimal, so a payload with a fractional amount, such as 12.50, keeps its
        /// cents.
        /// </summary>
        [JsonProperty("deductions")]
        public decimal Deductions { get; set; }
        /// <summary>
        /// EffectiveDate is kept as the raw string the gateway sends; no date parsing happens in
        /// this model.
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
        /// Taxes uses its own response type here; the single and list responses use
        /// InvoiceTaxesResponse, which has the same fields.
        /// </summary>
        [JsonProperty("taxes")]
        public InvoiceSheduleTaxesResponse Taxes { get; set; }
        /// <summary>
        /// Only this response carries municipalServiceId; the update, single, list and issue-note
        /// responses omit it, so it is dropped when they are read.
        /// </summary>
        [JsonProperty("municipalServiceId")]
        public string MunicipalServiceId { get; set; }
        [JsonProperty("municipalServiceCode")]
        public string MunicipalServiceCode { get; set; }
        [JsonProperty("municipalServiceName")]
        public string MunicipalServiceName { get; set; }
    }
    /// <summary>
    /// Taxs model to schedule a new invoice.
    /// </summary>
    public class InvoiceSheduleTaxesRequest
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
    /// <summary>
    /// Taxs response model for the invoice scheduled in Asaas.
    /// </summary>
    public class InvoiceSheduleTaxesResponse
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
