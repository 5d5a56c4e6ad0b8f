/*
 * Holds fiscal configuration fields bound from camel-case JSON keys, mostly text and flags.
 */
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasCustomerFiscalInfo : BaseEntityAsaas
    {
        /// <summary>
        /// Non-nullable flags such as this one read as false when their key is missing.
        /// </summary>
        [JsonProperty("simplesNacional")]
        public bool SimplesNacional { get; set; }

        [JsonProperty("rpsSerie")]
        public string RpsSerie { get; set; }

        /// <summary>
        /// RpsNumber and LoteNumber are ints here, while the invoice record keeps rpsNumber as a
        /// string. A missing key leaves 0.
        /// </summary>
        [JsonProperty("rpsNumber")]
        public int RpsNumber { get; set; }

        [JsonProperty("loteNumber")]
        public int LoteNumber { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// PasswordSent, AccessTokenSent and CertificateSent are only booleans. The password, token
        /// and certificate themselves are not properties of this class.
        /// </summary>
        [JsonProperty("passwordSent")]
        public bool PasswordSent { get; set; }

        [JsonProperty("accessTokenSent")]
        public bool AccessTokenSent { get; set; }

        [JsonProperty("certificateSent")]
        public bool CertificateSent { get; set; }

        [JsonProperty("specialTaxRegime")]
        public string SpecialTaxRegime { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("cnae")]
        public string Cnae { get; set; }

        [JsonProperty("culturalProjectsPromoter")]
        public bool CulturalProjectsPromoter { get; set; }

        [JsonProperty("municipalInscription")]
        public string MunicipalInscription { get; set; }

        [JsonProperty("stateInscription")]
        public string StateInscription { get; set; }
    }
}
