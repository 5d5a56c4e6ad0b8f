using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Subaccount to create under the account that sends the request.
    /// </summary>
    public class AccountCreateRequest : BaseAsaasRequest
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        [JsonProperty("companyType")]
        public string CompanyType { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("mobilePhone")]
        public string MobilePhone { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("addressNumber")]
        public string AddressNumber { get; set; }

        [JsonProperty("complement")]
        public string Complement { get; set; }

        [JsonProperty("province")]
        public string Province { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }
    }

    /// <summary>
    /// The created subaccount with its own wallet and API key.
    /// </summary>
    public class AccountCreateResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("walletId")]
        public string WalletId { get; set; }

        [JsonProperty("apiKey")]
        public string ApiKey { get; set; }
    }

    /// <summary>
    /// Filters to list subaccounts.
    /// </summary>
    public class AccountGetListRequest : GetListRequest
    {
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }
    }

    /// <summary>
    /// A subaccount in a list; a redefined API key comes back in the same shape.
    /// </summary>
    public class AccountGetListResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("walletId")]
        public string WalletId { get; set; }

        [JsonProperty("apiKey")]
        public string ApiKey { get; set; }
    }

    /// <summary>
    /// Asks a new API key for the subaccount named by Id.
    /// </summary>
    public class RedefineApiKeyRequest : BaseAsaasRequest
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }
    }

    public class AccountWalletResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
