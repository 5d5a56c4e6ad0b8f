/*
 * Holds bank account details as plain properties with no JSON names. Each row is tied to a
 * required owner through the non-nullable UserId and to a bank through BankId.
 */
using CYBEREL.DomainModel.Core;


namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasBankAccount : BaseEntityAsaas, IRestrictedByUser
    {

        public long UserId { get; set; }

        public long BankId { get; set; }
        public string AccountName { get; set; }

        public string OwnerName { get; set; }

        public string OwnerBirthDate { get; set; }

        public string CpfCnpj { get; set; }

        public string Agency { get; set; }
        public string AgencyDigit { get; set; }

        public string Account { get; set; }
        public string AccountDigit { get; set; }

        public string BankAccountType { get; set; }

        public bool HasTransfer { get; set; }


        /// <summary>
        /// Navigation to the bank, matched to BankId by naming convention.
        /// </summary>
        public virtual AsaasBank Bank { get; set; }

        public string RestrictedRole { get; set; }

    }
}
