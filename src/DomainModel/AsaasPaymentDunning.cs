/*
 * Local row for a dunning as the gateway returns it. BaseEntityAsaas supplies the gateway id, the
 * owning organization and the sync state, and the remaining properties hold the gateway's fields.
 * Newtonsoft binds each property to the camelCase name in its JsonProperty attribute, so the
 * attribute string, not the property name, must match the gateway's payload. The debtor fields
 * line up name for name with RecoveriesRequest, and the status and money fields line up with
 * RecoveriesGetOnlyResponse.
 */
using Newtonsoft.Json;
using System;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    /// <summary>
    /// Dunning of an unpaid charge, with the debtor's details sent to the credit bureau.
    /// </summary>
    public class AsaasPaymentDunning : BaseEntityAsaas
    {
        /// <summary>
        /// Gateway id of the charge, as text. Nothing here ties it to a local AsaasPayment row.
        /// </summary>
        [JsonProperty("payment")]
        public string Payment { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("customerName")]
        public string CustomerName { get; set; }

        [JsonProperty("customerCpfCnpj")]
        public string CustomerCpfCnpj { get; set; }

        [JsonProperty("customerPrimaryPhone")]
        public string CustomerPrimaryPhone { get; set; }

        [JsonProperty("customerSecondaryPhone")]
        public string CustomerSecondaryPhone { get; set; }

        [JsonProperty("customerPostalCode")]
        public string CustomerPostalCode { get; set; }

        [JsonProperty("customerAddress")]
        public string CustomerAddress { get; set; }

        [JsonProperty("customerAddressNumber")]
        public string CustomerAddressNumber { get; set; }

        [JsonProperty("customerProvince")]
        public string CustomerProvince { get; set; }

        [JsonProperty("customerComplement")]
        public string CustomerComplement { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("dunningNumber")]
        public int DunningNumber { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Nullable, so a missing or null requestDate stays null rather than becoming
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("requestDate")]
        public DateTime? RequestDate { get; set; }

        /// <summary>
        /// Value, FeeValue, NetValue and the other amounts are non-nullable decimals, so a field
        /// the JSON leaves out stays 0 and cannot be told apart from a real zero.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("feeValue")]
        public decimal FeeValue { get; set; }

        [JsonProperty("netValue")]
        public decimal NetValue { get; set; }

        [JsonProperty("receivedInCashFeeValue")]
        public decimal ReceivedInCashFeeValue { get; set; }

        [JsonProperty("denialReason")]
        public string DenialReason { get; set; }

        [JsonProperty("cancellationFeeValue")]
        public decimal CancellationFeeValue { get; set; }

        /// <summary>
        /// Both flags are non-nullable bools, so a missing field reads as false.
        /// </summary>
        [JsonProperty("canBeCancelled")]
        public bool CanBeCancelled { get; set; }

        [JsonProperty("isNecessaryResendDocumentation")]
        public bool IsNecessaryResendDocumentation { get; set; }
    }
}
