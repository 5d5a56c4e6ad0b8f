/*
 * Describes an account record whose JsonProperty members bind to camel-case JSON keys through
 * Newtonsoft.Json. The unattributed members keep their C# names: owner, parent account, person and
 * company type, city, balance, CampanhaId and the afiliado ids. Many of these are nullable, so a
 * missing value stays null instead of becoming zero. ApiKey is blocked from every serializer
 * attribute present, so it only reaches this object through code.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using CYBEREL.DomainModel.Core.Enums;
using CYBEREL.DomainModel.Core;
using CYBEREL.DomainService.Payments.Asaas.Enuns;



namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasAccount : BaseEntityAsaas, IRestrictedByUserOptional
    {
        public long? UserId { get; set; }
        public long? AsaasParentAccountId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("loginEmail")]
        public string LoginEmail { get; set; }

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

        /// <summary>
        /// These properties share their enum types' names, which C# allows. Inside the class, a
        /// bare EnumPersonType resolves to the property or to the type by context.
        /// </summary>
        public EnumPersonType EnumPersonType { get; set; }
        public EnumCompanyType EnumCompanyType { get; set; }
        public int? UserType { get; set; }
        public long? CityId { get; set; }


        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        /// <summary>
        /// In Newtonsoft.Json, JsonIgnore outranks JsonProperty. Together with the System.Text.Json
        /// and data-contract ignores, this value is neither written nor read by those serializers
        /// and must be assigned in code.
        /// </summary>
        [JsonProperty("apiKey")]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [IgnoreDataMember]
        public string ApiKey { get; set; }
        public bool? IsValidApiKey { get; set; }

        [JsonProperty("walletId")]
        public string WalletId { get; set; }
        public decimal? CurrentBalance { get; set; }

        [JsonProperty("inscricaoEstadual")]
        public string InscricaoEstadual { get; set; }

        [JsonProperty("birthDate")]
        public DateTime? BirthDate { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("denialReason")]
        public string DenialReason { get; set; }

        public long? CampanhaId { get; set; }
        public long? AfiliadoId { get; set; }
        public long? UpLineAfiliadoId { get; set; }

    }
}
