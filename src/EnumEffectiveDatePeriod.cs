/*
 * Numbers effective-date periods from zero, so ON_PAYMENT_CONFIRMATION is the enum's default
 * value.
 */
namespace CYBEREL.DomainService.Payments.Asaas;

public enum EnumEffectiveDatePeriod
{
    ON_PAYMENT_CONFIRMATION = 0,
    ON_PAYMENT_DUE_DATE = 1,
    BEFORE_PAYMENT_DUE_DATE = 2,
    ON_DUE_DATE_MONTH = 3,
    ON_NEXT_MONTH = 4
}
