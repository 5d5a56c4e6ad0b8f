/*
 * Request and response shapes for paying bills through the gateway. A payment is created from a
 * bill's identification field, simulated to learn its value, read back by id and cancelled; create
 * and cancel both answer with an id and a status. None of these classes derive from
 * BaseAsaasRequest, so they carry no organization or account choice of their own.
 */
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Bill to pay, by its identification field. Dates stay as the gateway's text.
    /// </summary>
    public class BillCreateRequest
    {
        [JsonProperty("identificationField")]
        public string IdentificationField { get; set; }

        /// <summary>
        /// Sent as given; nothing here checks its format.
        /// </summary>
        [JsonProperty("scheduleDate")]
        public string ScheduleDate { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// The decimal is not nullable, so a body written with null-ignoring settings always
        /// carries a discount, 0 when unset.
        /// </summary>
        [JsonProperty("discount")]
        public decimal Discount { get; set; }

        [JsonProperty("dueDate")]
        public string DueDate { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }
    }

    public class BillCreateResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    public class BillSimulateRequest
    {
        [JsonProperty("identificationField")]
        public string IdentificationField { get; set; }
    }

    public class BillSimulateResponse
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// A bill read by its id; Discount is a decimal like the local row's.
    /// </summary>
    public class BillGetIdentificadorResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("identificationField")]
        public string IdentificationField { get; set; }

        [JsonProperty("scheduleDate")]
        public string ScheduleDate { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Its name and type match the create request's field, so a bill that was read can be
        /// copied field for field into a new request.
        /// </summary>
        [JsonProperty("discount")]
        public decimal Discount { get; set; }

        [JsonProperty("dueDate")]
        public string DueDate { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }
    }

    public class BillCancelResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
