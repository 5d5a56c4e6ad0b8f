/*
 * Local row for an anticipation. The gateway id, organization and sync state come from
 * BaseEntityAsaas. The gateway fields are the same as those in ReceivableAnticipationGetResponse,
 * plus AgreementSignature.
 */
using Newtonsoft.Json;
using System;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    /// <summary>
    /// Anticipation of a charge's or installment's receivable.
    /// </summary>
    public class AsaasReceivableAnticipation : BaseEntityAsaas
    {
        /// <summary>
        /// Installment and Payment are gateway ids held as text, not local keys.
        /// </summary>
        [JsonProperty("installment")]
        public string Installment { get; set; }

        [JsonProperty("payment")]
        public string Payment { get; set; }

        /// <summary>
        /// Sent on create only; the gateway does not return it.
        /// </summary>
        [JsonProperty("agreementSignature")]
        public string AgreementSignature { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// The three dates are nullable, so a missing or null date stays null instead of
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("anticipationDate")]
        public DateTime? AnticipationDate { get; set; }

        [JsonProperty("dueDate")]
        public DateTime? DueDate { get; set; }

        [JsonProperty("requestDate")]
        public DateTime? RequestDate { get; set; }

        /// <summary>
        /// Fee and the value fields are non-nullable decimals, so a field the JSON leaves out stays
        /// 0.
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
}
