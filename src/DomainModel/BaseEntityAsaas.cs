using Newtonsoft.Json;
using CYBEREL.DomainModel.Core;
using CYBEREL.DomainModel.Core.Enums;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    /// <summary>
    /// Base of every local row that mirrors a gateway record: the gateway's id, the owning
    /// organization and where the row stands in the sync.
    /// </summary>
    public class BaseEntityAsaas : BaseEntity
    {
        public string AsaasId { get; set; }

        /// <summary>
        /// The kind of record, as the gateway names it.
        /// </summary>
        [JsonProperty("object")]
        public string Object { get; set; }

        public long OrganizationId { get; set; }

        public EnumSyncStatus EnumSyncStatus { get; set; }

        public EnumSyncCommand EnumSyncCommand { get; set; }

        public EnumSyncStrategy EnumSyncStrategy { get; set; }
    }
}
