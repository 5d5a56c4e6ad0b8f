/*
 * Numbers operation kinds one to three; each Description repeats its member name.
 */
using System.ComponentModel;

namespace CYBEREL.DomainService.Payments.Asaas.Enuns;

public enum EnumOperationType
{
    [Description("PIX")]
    PIX = 1,

    [Description("TED")]
    TED = 2,

    [Description("INTERNAL")]
    INTERNAL = 3
}
