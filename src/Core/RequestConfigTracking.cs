using CYBEREL.DomainModel.Core;

namespace CYBEREL.Data
{
    /// <summary>
    /// A stored record of a gateway request, written when the request fails.
    /// </summary>
    public class RequestConfigTracking : BaseEntity
    {
        public string EventType { get; set; }

        public DateTime? FinishedAt { get; set; }

        public bool HasError { get; set; }

        public long OrganizationId { get; set; }

        public long? UserId { get; set; }

        public string RequestBody { get; set; }

        public string RequestCode { get; set; }

        public string RequestUrl { get; set; }

        public int StatusCode { get; set; }

        public string Response { get; set; }

        public string TraceId { get; set; }
    }
}
