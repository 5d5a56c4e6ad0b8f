/*
 * Numbers person kinds one and two with Portuguese Description labels.
 */
using System.ComponentModel;

namespace CYBEREL.DomainService.Payments.Asaas.Enuns;

public enum EnumPersonType
{
    [Description("Pessoa Física")]
    FISICA = 1,

    [Description("Pessoa Jurídica")]
    JURIDICA = 2,
}
