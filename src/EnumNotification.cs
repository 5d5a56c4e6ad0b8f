/*
 * Lists notification kinds numbered one to nine. Each carries a Portuguese Description attribute
 * that code can read through reflection as display text. Zero, the enum's default, matches no
 * member.
 */
using System.ComponentModel;

namespace CYBEREL.DomainService.Payments.Asaas;

public enum EnumNotification
{
    [Description("Avisar quando novas cobranças forem geradas")]
    PAYMENT_CREATED = 1,

    [Description("Avisar alterações no valor ou data de vencimento das cobranças")]
    PAYMENT_UPDATED = 2,

    /// <summary>
    /// The five-day lead exists only in this description text; the enum value itself carries no
    /// number of days.
    /// </summary>
    [Description("Enviar as cobranças 5 dias antes do vencimento")]
    PAYMENT_BEFORE_DUEDATE = 3,

    [Description("Enviar cobranças pendentes no dia do vencimento")]
    PAYMENT_ON_DUEDATE = 4,

    [Description("Enviar linha digitável do boleto no dia do vencimento")]
    SEND_LINHA_DIGITAVAEL = 5,

    [Description("Avisar sobre atrasos e falhas nos pagamentos")]
    DELAY_IN_PAYMENT = 6,

    [Description("Enviar cobranças a cada 1 dias do vencimento")]
    REMIND_AFTER_DUEDATE = 7,

    [Description("Avisar quando os pagamentos forem confirmados")]
    NOTIFY_PAYMENT_CONFIRMED = 8,

    [Description("Avisar confirmação de transferência")]
    TRANSFER_CONFIRMATION = 9
}
