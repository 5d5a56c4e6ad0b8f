using Newtonsoft.Json;
using System;
using CYBEREL.DomainModel.Core;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    /// <summary>
    /// Transfer out of an account, to another gateway account (ASAAS_ACCOUNT) or to a bank
    /// account (BANK_ACCOUNT), with the bank details it went to.
    /// </summary>
    public class AsaasTransfer : BaseEntityAsaas, IRestrictedByUserOptional
    {
        public long? UserId { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("dateCreated")]
        public DateTime? DateCreated { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("netValue")]
        public decimal NetValue { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("transferFee")]
        public decimal TransferFee { get; set; }

        [JsonProperty("effectiveDate")]
        public DateTime? EffectiveDate { get; set; }

        [JsonProperty("scheduleDate")]
        public DateTime? ScheduleDate { get; set; }

        [JsonProperty("authorized")]
        public bool Authorized { get; set; }

        [JsonProperty("failReason")]
        public string FailReason { get; set; }

        [JsonProperty("operationType")]
        public string OperationType { get; set; }

        [JsonProperty("transactionReceiptUrl")]
        public string TransactionReceiptUrl { get; set; }

        /// <summary>
        /// Bank code and name of the destination.
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("accountName")]
        public string AccountName { get; set; }

        [JsonProperty("ownerName")]
        public string OwnerName { get; set; }

        /// <summary>
        /// CPF or CNPJ of the destination's owner; it also finds the local account that sends.
        /// </summary>
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        [JsonProperty("agency")]
        public string Agency { get; set; }

        [JsonProperty("agencyDigit")]
        public string AgencyDigit { get; set; }

        [JsonProperty("account")]
        public string Account { get; set; }

        [JsonProperty("accountDigit")]
        public string AccountDigit { get; set; }

        [JsonProperty("bankAccountType")]
        public string BankAccountType { get; set; }
    }
}
