using Newtonsoft.Json;
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Filters of the statement; StartDate is yyyy-MM-dd text.
    /// </summary>
    public class FinancialTransactionRequest : GetListRequest
    {
        [JsonProperty("startDate")]
        public string StartDate { get; set; }
    }

    /// <summary>
    /// One statement line with the balance after it; at most some of the ids are filled,
    /// depending on what caused it.
    /// </summary>
    public class FinancialTransactionDataRequest
    {
        [JsonProperty("object")]
        public string Object { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("balance")]
        public decimal Balance { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("date")]
        public DateTime? Date { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("paymentId")]
        public string PaymentId { get; set; }

        [JsonProperty("transferId")]
        public string TransferId { get; set; }

        [JsonProperty("anticipationId")]
        public string AnticipationId { get; set; }

        [JsonProperty("billId")]
        public string BillId { get; set; }

        [JsonProperty("invoiceId")]
        public string InvoiceId { get; set; }

        [JsonProperty("paymentDunningId")]
        public string PaymentDunningId { get; set; }

        [JsonProperty("creditBureauReportId")]
        public string CreditBureauReportId { get; set; }
    }
}
