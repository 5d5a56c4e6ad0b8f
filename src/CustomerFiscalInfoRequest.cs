/*
 * Shapes for the account's fiscal settings used to issue service invoices: a create request, its
 * short reply, and a read response. The read response repeats the create fields and adds
 * PasswordSent, AccessTokenSent and CertificateSent. These report whether each item was sent
 * without returning it. None of these types derive from BaseAsaasRequest.
 */
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Fiscal settings of the account, for issuing service invoices.
    /// </summary>
    public class CustomerFiscalInfoCreateRequest
    {
        /// <summary>
        /// A plain bool, so false is written whenever the caller leaves it unset; the same holds
        /// for CulturalProjectsPromoter.
        /// </summary>
        [JsonProperty("simplesNacional")]
        public bool SimplesNacional { get; set; }

        [JsonProperty("rpsSerie")]
        public string RpsSerie { get; set; }

        /// <summary>
        /// Ints are never null, so RpsNumber and LoteNumber are always sent, as 0 when unset.
        /// </summary>
        [JsonProperty("rpsNumber")]
        public int RpsNumber { get; set; }

        [JsonProperty("loteNumber")]
        public int LoteNumber { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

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

    /// <summary>
    /// Only the email comes back, so checking the stored settings takes a separate read.
    /// </summary>
    public class CustomerFiscalInfoCreateResponse
    {
        [JsonProperty("email")]
        public string Email { get; set; }
    }

    /// <summary>
    /// The account's fiscal settings; the gateway tells only whether password, token and
    /// certificate were sent.
    /// </summary>
    public class CustomerFiscalInfoGetResponse
    {
        [JsonProperty("simplesNacional")]
        public bool SimplesNacional { get; set; }

        [JsonProperty("rpsSerie")]
        public string RpsSerie { get; set; }

        [JsonProperty("rpsNumber")]
        public int RpsNumber { get; set; }

        [JsonProperty("loteNumber")]
        public int LoteNumber { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// These flags have no counterpart in the create request above.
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
