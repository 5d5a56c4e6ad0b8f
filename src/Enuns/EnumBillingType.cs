/*
 * Numbers payment methods one to four, each with a Portuguese Description label.
 */
using System.ComponentModel;

namespace CYBEREL.DomainService.Payments.Asaas.Enuns;

public enum EnumBillingType
{
    [Description("Boleto Bancário")]
    BOLETO = 1,

    [Description("Cartão de Crédito")]
    CREDIT_CARD = 2,

    [Description("PIX")]
    PIX = 3,

    /// <summary>
    /// This label says to ask the customer.
    /// </summary>
    [Description("Perguntar ao Cliente")]
    UNDEFINED = 4
}
