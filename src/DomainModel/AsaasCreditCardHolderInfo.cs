/*
 * Stores a card holder's contact and address details for a customer, bound from camel-case JSON
 * keys. AsaasCustomerId has no JsonProperty, so with default settings Newtonsoft.Json writes it
 * under its C# name.
 */
using Newtonsoft.Json;
using CYBEREL.DomainService.Payments.Asaas.Enuns;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasCreditCardHolderInfo : BaseEntityAsaas
    {
        public long AsaasCustomerId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty("addressNumber")]
        public string AddressNumber { get; set; }

        /// <summary>
        /// Uses the key "addressComplement", unlike the "complement" key on the customer and
        /// account records.
        /// </summary>
        [JsonProperty("addressComplement")]
        public string AddressComplement { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("mobilePhone")]
        public string MobilePhone { get; set; }
    }
}
