/*
 * Result of removing a subscription: its id and a deleted flag, which reads false when absent.
 */
namespace CYBEREL.DomainService.Payments.Asaas
{
    public class SubscriptionRemoveResponse
    {
        [Newtonsoft.Json.JsonProperty("deleted")]
        public bool Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }
    }
}
