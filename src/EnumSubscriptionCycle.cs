/*
 * Numbers billing cycles one to six, shortest cycle first, each with a Portuguese Description
 * label; zero matches no member.
 */
using System.ComponentModel;

namespace CYBEREL.DomainService.Payments.Asaas;

public enum EnumSubscriptionCycle
{
    [Description("Semanal")]
    WEEKLY = 1,

    [Description("Quinzenal (2 semanas)")]
    BIWEEKLY = 2,

    [Description("Mensal")]
    MONTHLY = 3,

    [Description("Trimestral")]
    QUARTERLY = 4,

    [Description("Semestral")]
    SEMIANNUALLY = 5,

    [Description("Anual")]
    YEARLY = 6
}
