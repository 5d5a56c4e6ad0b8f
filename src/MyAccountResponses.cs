/*
 * Deserializes account details into MyAccountResponse, whose city is a nested
 * MyAccountCityResponse object. MyAccountResponse derives from BaseAsaasRequest and redeclares
 * Object with new, so the attribute here sets the key for this type's own property. Apart from the
 * city's numeric id, every field is a string kept as received.
 */
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Response for Asaas my account information.
    /// </summary>
    public class MyAccountResponse : BaseAsaasRequest
    {
        /// <summary>
        /// Because of new, code that holds this object as a BaseAsaasRequest reaches the inherited
        /// member rather than this property whenever the base declares one.
        /// </summary>
        [JsonProperty("object")]
        new public string Object { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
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
        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }
        [JsonProperty("personType")]
        public string PersonType { get; set; }
        [JsonProperty("companyType")]
        public string CompanyType { get; set; }
        [JsonProperty("inscricaoEstadual")]
        public string InscricaoEstadual { get; set; }
        /// <summary>
        /// City stays null if the key is absent, so check it before reading its fields.
        /// </summary>
        [JsonProperty("city")]
        public MyAccountCityResponse City { get; set; }
        [JsonProperty("birthDate")]
        public string BirthDate { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("denialReason")]
        public string DenialReason { get; set; }
    }
    public class MyAccountCityResponse
    {
    
        [JsonProperty("object")]
        public string Object { get; set; }

        /// <summary>
        /// Id is an int, so a non-numeric value in the payload makes Newtonsoft fail the read,
        /// while the string fields take any text.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("ibgeCode")]
        public string IbgeCode { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("districtCode")]
        public string DistrictCode { get; set; }

        [JsonProperty("district")]
        public string District { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }
    }
}
