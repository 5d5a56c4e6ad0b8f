/*
 * Wire types for anticipations: create, simulate, fetch and list. Create and simulate name the
 * target through Installment or Payment, both gateway ids as text. The list filter adds those two
 * and status to the paging of GetListRequest. ReceivableAnticipationGetResponse has the same
 * gateway fields as the local AsaasReceivableAnticipation row, except AgreementSignature.
 */
using Newtonsoft.Json;
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Anticipation of a charge or of an installment plan.
    /// </summary>
    public class ReceivableAnticipationRequest
    {
        /// <summary>
        /// With default settings, whichever of Installment or Payment is left unset is sent as
        /// null.
        /// </summary>
        [JsonProperty("installment")]
        public string Installment { get; set; }

        [JsonProperty("payment")]
        public string Payment { get; set; }

        /// <summary>
        /// Only the create body carries the signature. The simulate body has no such field.
        /// </summary>
        [JsonProperty("agreementSignature")]
        public string AgreementSignature { get; set; }
    }

    public class ReceivableAnticipationResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// Same target fields as the create body, but without the signature.
    /// </summary>
    public class ReceivableAnticipationSimulateRequest
    {
        [JsonProperty("installment")]
        public string Installment { get; set; }

        [JsonProperty("payment")]
        public string Payment { get; set; }
    }

    /// <summary>
    /// Reads only value. A missing value reads as 0.
    /// </summary>
    public class ReceivableAnticipationSimulateResponse
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// An anticipation as the gateway holds it.
    /// </summary>
    public class ReceivableAnticipationGetResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("installment")]
        public string Installment { get; set; }

        [JsonProperty("payment")]
        public string Payment { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// The dates are nullable, so a missing date reads as null rather than DateTime.MinValue.
        /// </summary>
        [JsonProperty("anticipationDate")]
        public DateTime? AnticipationDate { get; set; }

        [JsonProperty("dueDate")]
        public DateTime? DueDate { get; set; }

        [JsonProperty("requestDate")]
        public DateTime? RequestDate { get; set; }

        /// <summary>
        /// The amounts are non-nullable decimals, so a field the JSON leaves out stays 0.
        /// </summary>
        [JsonProperty("fee")]
        public decimal Fee { get; set; }

        [JsonProperty("anticipationDays")]
        public int AnticipationDays { get; set; }

        [JsonProperty("netValue")]
        public decimal NetValue { get; set; }

        [JsonProperty("totalValue")]
        public decimal TotalValue { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("denialObservation")]
        public string DenialObservation { get; set; }
    }

    /// <summary>
    /// Payment, Installment and Status are optional text filters added to the paging fields.
    /// </summary>
    public class ReceivableAnticipationListRequest : GetListRequest
    {
        [JsonProperty("payment")]
        public string Payment { get; set; }

        [JsonProperty("installment")]
        public string Installment { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
