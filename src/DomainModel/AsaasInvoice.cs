/*
 * Maps an invoice record from camel-case JSON. Identifiers, status and document URLs are text, and
 * the amount and each tax are decimals. The linked payment, installment and customer are held only
 * as text ids, so no local rows are loaded for them.
 */
using Newtonsoft.Json;
using CYBEREL.DomainService.Payments.Asaas.Enuns;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasInvoice : BaseEntityAsaas
    {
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

        /// <summary>
        /// A string here but an int on the fiscal info record, so moving a value between them needs
        /// a conversion.
        /// </summary>
        [JsonProperty("rpsNumber")]
        public string RpsNumber { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("validationCode")]
        public string ValidationCode { get; set; }

        /// <summary>
        /// Non-nullable decimal, so a JSON null cannot be assigned here and Newtonsoft.Json raises
        /// an error.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }

        /// <summary>
        /// Deductions and every tax rate are decimals, so fractional amounts survive.
        /// </summary>
        [JsonProperty("deductions")]
        public decimal Deductions { get; set; }

        /// <summary>
        /// Raw text; nothing here parses it into a date.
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

        [JsonProperty("municipalServiceCode")]
        public string MunicipalServiceCode { get; set; }

        [JsonProperty("municipalServiceName")]
        public string MunicipalServiceName { get; set; }

        /// <summary>
        /// Nothing in this class ties RetainIss to the Iss value; both are stored as received.
        /// </summary>
        [JsonProperty("retainIss")]
        public bool RetainIss { get; set; }

        /// <summary>
        /// A missing tax key leaves that field at 0, so an absent tax and a zero tax read the same.
        /// </summary>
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
