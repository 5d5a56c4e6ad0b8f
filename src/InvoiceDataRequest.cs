/*
 * Holds the shapes for listing invoices: InvoiceListRequest carries filter and paging values, and
 * the reply deserializes into InvoiceListResponse, whose Data list holds one InvoiceDataResponse
 * per invoice, each with nested InvoiceTaxesResponse taxes. The JsonProperty attributes come from
 * Newtonsoft.Json, so the key mapping applies when Newtonsoft reads or writes these types, and
 * System.Text.Json ignores them. Dates, identifiers and descriptions stay strings and pass through
 * unparsed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Invoice data model of an invoice list.
    /// </summary>
    public class InvoiceDataResponse
    {
        /// <summary>
        /// The attribute makes Newtonsoft write the key as lowercase "object" instead of the
        /// property name Object, and each attribute below pins its camelCase key the same way.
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
        /// Value and Deductions are non-nullable decimals: a missing key leaves 0, and an explicit
        /// JSON null makes Newtonsoft raise a conversion error.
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
        /// Taxes stays null when the payload has no "taxes" key, so check it before reading rates.
        /// </summary>
        [JsonProperty("taxes")]
        public InvoiceTaxesResponse Taxes { get; set; }
        [JsonProperty("municipalServiceCode")]
        public string MunicipalServiceCode { get; set; }
        [JsonProperty("municipalServiceName")]
        public string MunicipalServiceName { get; set; }
    }

    /// <summary>
    /// Filters to list invoices
    /// </summary>
    public class InvoiceListRequest
    {
        /// <summary>
        /// These properties have no JsonProperty attributes, so a serializer using default naming
        /// emits each name exactly as written, such as effectiveDateGe.
        /// </summary>
        public string effectiveDateGe { get; set; }
        public string effectiveDateLe { get; set; }
        public string payment { get; set; }
        public string installment { get; set; }
        public string externalReference { get; set; }
        public string status { get; set; }
        public int offset { get; set; }
        public int limit { get; set; }
    }

    ///<summary>
    ///Invoice list response model
    ///</summary>
    public class InvoiceListResponse
    {
        [JsonProperty("object")]
        public string Object { get; set; }
        [JsonProperty("hasMore")]
        public bool HasMore { get; set; }
        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }
        [JsonProperty("limit")]
        public int Limit { get; set; }
        [JsonProperty("offset")]
        public int Offset { get; set; }
        /// <summary>
        /// Data stays null if the key is missing and becomes an empty list for an empty JSON array,
        /// so check both cases before iterating.
        /// </summary>
        [JsonProperty("data")]
        public List<InvoiceDataResponse> Data { get; set; }
    }
}
