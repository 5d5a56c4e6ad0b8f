/*
 * Numbers message channels from one, so the default zero matches no member.
 */
namespace CYBEREL.DomainService.Payments.Asaas;

public enum EnumMessageChannel
{
    Email = 1,
    SMS = 2,
    Whatapp = 3,
}
