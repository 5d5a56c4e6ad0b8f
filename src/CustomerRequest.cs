/*
 * Shapes for customer calls: create, read, list with a document filter, rename and restore. Create
 * and update requests derive from BaseAsaasRequest, whose organization, user and account-choice
 * properties carry JsonIgnore. As a result only the gateway fields below reach the body. A restore
 * answer reports the Deleted flag, as a read does.
 */
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Customer to create under the account that the request chooses.
    /// </summary>
    public class CustomerCreateRequest : BaseAsaasRequest
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// A missing document is left out of a body written with null-ignoring settings, as in the
        /// example's request without one.
        /// </summary>
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        [JsonProperty("externalReference")]
        public string ExternalReference { get; set; }

        /// <summary>
        /// A bool, so it is always sent, as false unless set.
        /// </summary>
        [JsonProperty("notificationDisabled")]
        public bool NotificationDisabled { get; set; }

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

        [JsonProperty("stateInscription")]
        public string StateInscription { get; set; }

        [JsonProperty("observations")]
        public string Observations { get; set; }
    }

    public class CustomerCreateResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    public class CustomerGetResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }

    /// <summary>
    /// Filters to list customers.
    /// </summary>
    public class CustomerGetListRequest : GetListRequest
    {
        /// <summary>
        /// Through GetQueryString this becomes a query parameter, and a null leaves the filter out.
        /// </summary>
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }
    }

    public class CustomerGetListResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }
    }

    public class CustomerUpdateRequest : BaseAsaasRequest
    {
        /// <summary>
        /// The only field this request can change.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class CustomerUpdateResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class CustomerRestoreResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }
}
