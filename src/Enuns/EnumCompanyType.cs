/*
 * Numbers company legal forms one to four, each labeled by a Portuguese Description attribute;
 * zero matches no member.
 */
using System.ComponentModel;

namespace CYBEREL.DomainService.Payments.Asaas.Enuns;

public enum EnumCompanyType
{
    [Description("Micro Empreendedor Individual")]
    MEI = 1,

    [Description("Empresa Limitada")]
    LIMITED = 2,

    [Description("Empresa Individual")]
    INDIVIDUAL = 3,

    [Description("Associação")]
    ASSOCIATION = 4
}
