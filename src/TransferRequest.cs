/*
 * Newtonsoft.Json shapes for the gateway's transfer calls. There are two request bodies: one sends
 * money to a bank account, the other to another gateway account named by its wallet. The file also
 * holds the transfer record the gateway answers, the list filters and the balance answer.
 * JsonProperty binds each property to a JSON key, so renaming a property leaves the wire format as
 * it is, while changing a key string changes what is sent or read. BankAccount and BankRequest
 * serve both directions: nested in a request, and read back inside a TransferResponse.
 */
using Newtonsoft.Json;
using System;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Transfer to a bank account.
    /// </summary>
    public class TransferRequest
    {
        /// <summary>
        /// A decimal keeps an amount such as 150.50 exact to the cent, with no binary
        /// floating-point rounding.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }

        /// <summary>
        /// Written as a nested JSON object under bankAccount, with the bank itself nested once more
        /// under bank.
        /// </summary>
        [JsonProperty("bankAccount")]
        public BankAccount BankAccount { get; set; }
    }

    /// <summary>
    /// Transfer to another gateway account, named by its wallet.
    /// </summary>
    public class TransferAsaasRequest
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("walletId")]
        public string WalletId { get; set; }
    }

    /// <summary>
    /// Bank account a transfer goes to; the gateway answers it in the same shape.
    /// </summary>
    public class BankAccount
    {
        [JsonProperty("bank")]
        public BankRequest Bank { get; set; }

        [JsonProperty("accountName")]
        public string AccountName { get; set; }

        [JsonProperty("ownerName")]
        public string OwnerName { get; set; }

        /// <summary>
        /// Nullable, so a missing or null birth date in an answer reads as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("ownerBirthDate")]
        public DateTime? OwnerBirthDate { get; set; }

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

        /// <summary>
        /// Plain text, so no list of allowed account types is checked on this side.
        /// </summary>
        [JsonProperty("bankAccountType")]
        public string BankAccountType { get; set; }
    }

    public class BankRequest
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// One transfer, read alone or in a list.
    /// </summary>
    public class TransferResponse
    {
        [JsonProperty("object")]
        public string Object { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("dateCreated")]
        public DateTime? DateCreated { get; set; }

        /// <summary>
        /// Value, NetValue and TransferFee are non-nullable decimals, so a key missing from the
        /// answer reads as 0. A zero here cannot tell a zero amount from an absent one.
        /// </summary>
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

        /// <summary>
        /// A missing key reads as false, the same as an explicit false.
        /// </summary>
        [JsonProperty("authorized")]
        public bool Authorized { get; set; }

        [JsonProperty("failReason")]
        public string FailReason { get; set; }

        [JsonProperty("operationType")]
        public string OperationType { get; set; }

        [JsonProperty("ownerName")]
        public string OwnerName { get; set; }

        [JsonProperty("transactionReceiptUrl")]
        public string TransactionReceiptUrl { get; set; }

        [JsonProperty("bankAccount")]
        public BankAccount BankAccount { get; set; }

        /// <summary>
        /// The gateway account a transfer between accounts went to.
        /// </summary>
        [JsonProperty("account")]
        public TransferAccountResponse Account { get; set; }
    }

    public class TransferAccountResponse
    {
        /// <summary>
        /// Only the document is read. Newtonsoft ignores unknown members by default, so the other
        /// keys of the nested account object are skipped.
        /// </summary>
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }
    }

    /// <summary>
    /// Filters to list transfers; DateCreated is sent as a lower bound.
    /// </summary>
    public class TransferListRequest : GetListRequest
    {
        /// <summary>
        /// Text rather than a DateTime, so whatever date text the caller sets is used as given,
        /// with no formatting applied here.
        /// </summary>
        [JsonProperty("dateCreated")]
        public string DateCreated { get; set; }
    }

    public class BalanceResponse
    {
        /// <summary>
        /// The single figure read from the balance answer; any other keys in it are ignored.
        /// </summary>
        [JsonProperty("totalBalance")]
        public decimal TotalBalance { get; set; }
    }
}
