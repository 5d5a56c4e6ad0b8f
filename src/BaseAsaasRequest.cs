using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Base of every request that chooses its account: the organization, the user and the parent
    /// or root choice. None of them is written to JSON, so they never reach the gateway.
    /// </summary>
    public class BaseAsaasRequest
    {
        [JsonIgnore]
        public long OrganizationId { get; set; }

        [JsonIgnore]
        public long? UserId { get; set; }

        [JsonIgnore]
        public bool UseParentAccount { get; set; }

        [JsonIgnore]
        public bool UseRootAccount { get; set; }
    }

    /// <summary>
    /// Tags a request class that is posted as its own body, such as a charge.
    /// </summary>
    public class BaseAsaasRequest<T> : BaseAsaasRequest
    {
    }

    /// <summary>
    /// Paging of a list request.
    /// </summary>
    public class GetListRequest : BaseAsaasRequest
    {
        [JsonProperty("offset")]
        public int Offset { get; set; }

        [JsonProperty("limit")]
        public int Limit { get; set; }
    }

    /// <summary>
    /// The rate limit the gateway reports in its headers.
    /// </summary>
    public class BaseAsaasResponse
    {
        public bool HasRateLimit { get; set; }

        public int RateLimitLimit { get; set; }

        public int RateLimitRemaining { get; set; }

        public int RateLimitReset { get; set; }
    }

    /// <summary>
    /// One page of a list; HasMore is true while more pages remain.
    /// </summary>
    public class ListPagedResponse<T>
    {
        [JsonProperty("object")]
        public string Object { get; set; }

        [JsonProperty("hasMore")]
        public bool HasMore { get; set; }

        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }

        [JsonProperty("limit")]
        public int Limit { get; set; }

        [JsonProperty("offset")]
        public int Offset { get; set; }

        [JsonProperty("data")]
        public List<T> Data { get; set; }

        public bool AnyData()
        {
            return Data != null && Data.Count > 0;
        }
    }
}
