/*
 * Represents a customer whose JsonProperty fields bind to camel-case JSON keys. It also holds
 * local-only data: the optional owning user, SubscriptionId, CampanhaId, the afiliado ids,
 * OnboardingCobradorId and the Importacao fields. Each customer owns collections of its payments
 * and subscriptions, which start empty so code can add to them at once.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using CYBEREL.DomainModel.Core;
using CYBEREL.DomainModel.Core.Enums;


namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasCustomer : BaseEntityAsaas, IRestrictedByUserOptional
    {
        public long? UserId { get; set; }


        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// No JsonProperty, so default Newtonsoft.Json settings write this under its C# name.
        /// </summary>
        public string SubscriptionId { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("mobilePhone")]
        public string MobilePhone { get; set; }

        [JsonProperty("cpfCnpj")]
        public string CpfCnpj { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("addressNumber")]
        public string AddressNumber { get; set; }

        [JsonProperty("complement")]
        public string Complement { get; set; }

        [JsonProperty("province")]
        public string Province { get; set; }

        [JsonProperty("externalReference")]
        public string ExternalReference { get; set; }

        [JsonProperty("notificationDisabled")]
        public bool NotificationDisabled { get; set; }

        [JsonProperty("additionalEmails")]
        public string AdditionalEmails { get; set; }

        [JsonProperty("municipalInscription")]
        public string MunicipalInscription { get; set; }

        [JsonProperty("stateInscription")]
        public string StateInscription { get; set; }

        [JsonProperty("observations")]
        public string Observations { get; set; }

        [JsonProperty("dateCreated")]
        public DateTime? DateCreated { get; set; }

        [JsonProperty("personType")]
        public string PersonType { get; set; }

        [JsonProperty("deleted")]
        public bool Deleted { get; set; }

        /// <summary>
        /// Non-nullable int, so a missing "city" key leaves 0.
        /// </summary>
        [JsonProperty("city")]
        public int City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        public long? CampanhaId { get; set; }
        public long? AfiliadoId { get; set; }
        public long? UpLineAfiliadoId { get; set; }
        public long? OnboardingCobradorId { get; set; }

        public string ImportacaoId { get; set; }
        public DateTime? ImportacaoDateTime { get; set; }

        /// <summary>
        /// Column fixes the database type to varchar(8000), so text longer than that column allows
        /// cannot be stored as-is.
        /// </summary>
        [Column(TypeName = "varchar(8000)")]
        public string ImportacaoDados { get; set; }

        /// <summary>
        /// Shares its enum type's name. It is nullable, so a row can have no state set.
        /// </summary>
        public EnumDataState? EnumDataState { get; set; }

        /// <summary>
        /// Both lists are initialized to empty HashSets, so a newly built customer starts with
        /// non-null collections. Each set ignores an element equal, by Equals, to one already
        /// present.
        /// </summary>
        public virtual ICollection<AsaasPayment> AsaasPaymentList { get; set; } = new HashSet<AsaasPayment>();
        public virtual ICollection<AsaasSubscription> AsaasSubscriptionList { get; set; } = new HashSet<AsaasSubscription>();
    }
}
