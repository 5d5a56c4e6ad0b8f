/*
 * Holds card data for a customer. The holder name, number, security code, full card number and
 * token are ignored by Newtonsoft.Json, System.Text.Json and data-contract serialization. Among
 * this class's own properties, only the customer ids, expiry and brand are written to or read from
 * serialized data.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using CYBEREL.DomainService.Payments.Asaas.Enuns;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasCreditCard : BaseEntityAsaas
    {
        /// <summary>
        /// A numeric customer reference beside the text CustomerId. A JSON value that cannot
        /// convert to long fails deserialization.
        /// </summary>
        [JsonProperty("asaasCustomerId")]
        public long AsaasCustomerId { get; set; }

        [JsonProperty("customerId")]
        public string CustomerId { get; set; }

        [JsonProperty("holderName")]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [IgnoreDataMember]
        public string HolderName { get; set; }

        [JsonProperty("number")]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [IgnoreDataMember]
        public string Number { get; set; }

        /// <summary>
        /// Expiry month and year are strings, so leading zeros such as "05" are kept as given.
        /// </summary>
        [JsonProperty("expiryMonth")]
        public string ExpiryMonth { get; set; }

        [JsonProperty("expiryYear")]
        public string ExpiryYear { get; set; }

        [JsonProperty("ccv")]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [IgnoreDataMember]
        public string Ccv { get; set; }

        [JsonProperty("creditCardNumber")]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [IgnoreDataMember]
        public string CreditCardNumber { get; set; }

        [JsonProperty("creditCardBrand")]
        public string CreditCardBrand { get; set; }

        [JsonProperty("creditCardToken")]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [IgnoreDataMember]
        public string CreditCardToken { get; set; }

    }
}
