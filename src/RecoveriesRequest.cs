/*
 * Wire types for dunnings. They cover the create body with the debtor's contact and address
 * details, the create and simulate replies, the full record, the list filter, and small replies
 * for history, availability, resending documents and cancelling. Requests are written under the
 * JSON names in their attributes, and replies keep only the fields they declare. The debtor fields
 * and the record fields line up name for name with the local AsaasPaymentDunning row.
 */
using Newtonsoft.Json;
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Dunning of a charge, with the debtor's details.
    /// </summary>
    public class RecoveriesRequest
    {
        /// <summary>
        /// Gateway id of the charge under dunning, as text.
        /// </summary>
        [JsonProperty("payment")]
        public string Payment { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("customerName")]
        public string CustomerName { get; set; }

        /// <summary>
        /// Text, so leading zeros and any punctuation are kept exactly as given.
        /// </summary>
        [JsonProperty("customerCpfCnpj")]
        public string CustomerCpfCnpj { get; set; }

        /// <summary>
        /// Phones and postal code are text too, so leading zeros survive.
        /// </summary>
        [JsonProperty("customerPrimaryPhone")]
        public string CustomerPrimaryPhone { get; set; }

        [JsonProperty("customerSecondaryPhone")]
        public string CustomerSecondaryPhone { get; set; }

        [JsonProperty("customerPostalCode")]
        public string CustomerPostalCode { get; set; }

        /// <summary>
        /// With default settings, unset address fields are sent as null rather than left out.
        /// </summary>
        [JsonProperty("customerAddress")]
        public string CustomerAddress { get; set; }

        [JsonProperty("customerAddressNumber")]
        public string CustomerAddressNumber { get; set; }

        [JsonProperty("customerProvince")]
        public string CustomerProvince { get; set; }

        [JsonProperty("customerComplement")]
        public string CustomerComplement { get; set; }
    }

    /// <summary>
    /// Reads only id and status back after the create.
    /// </summary>
    public class RecoveriesResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// Reads only value. A missing value reads as 0.
    /// </summary>
    public class RecoveriesSimulateResponse
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// A dunning as the gateway holds it.
    /// </summary>
    public class RecoveriesGetOnlyResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("payment")]
        public string Payment { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Non-nullable int, so a missing dunningNumber reads as 0.
        /// </summary>
        [JsonProperty("dunningNumber")]
        public int DunningNumber { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Nullable, so a missing requestDate reads as null.
        /// </summary>
        [JsonProperty("requestDate")]
        public DateTime? RequestDate { get; set; }

        /// <summary>
        /// Value, FeeValue, NetValue and the other amounts are non-nullable decimals, so a field
        /// the JSON leaves out stays 0.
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
        /// Non-nullable bools, so a missing field reads as false.
        /// </summary>
        [JsonProperty("canBeCancelled")]
        public bool CanBeCancelled { get; set; }

        [JsonProperty("isNecessaryResendDocumentation")]
        public bool IsNecessaryResendDocumentation { get; set; }
    }

    /// <summary>
    /// Filters to list dunnings; the request dates are yyyy-MM-dd text.
    /// </summary>
    public class RecoveriesGetListRequest : GetListRequest
    {
        /// <summary>
        /// Status, type and payment are optional text filters added to the paging fields.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("payment")]
        public string Payment { get; set; }

        /// <summary>
        /// Text, not DateTime, so the caller formats the date. A wrong format reaches the gateway
        /// unchanged.
        /// </summary>
        [JsonProperty("requestStartDate")]
        public string RequestStartDate { get; set; }

        [JsonProperty("requestEndDate")]
        public string RequestEndDate { get; set; }
    }

    /// <summary>
    /// Reads only totalCount. No list field is declared, so any items in the reply are dropped.
    /// </summary>
    public class RecoveriesGetListHistoryResponse
    {
        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Like the history reply, it keeps only the count.
    /// </summary>
    public class RecoveriesAvailableListResponse
    {
        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Keeps only the count of available types.
    /// </summary>
    public class RecoveriesAvailableTypeListResponse
    {
        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Reads only id and status after documents are resent.
    /// </summary>
    public class RecoveriesResendDocsResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// Reads only id and status after the cancel call.
    /// </summary>
    public class RecoveriesCancelResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
