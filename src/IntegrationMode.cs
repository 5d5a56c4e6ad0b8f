/*
 * Numbers integration modes from zero, so Mock is the default value.
 */
namespace CYBEREL.DomainService.Payments.Asaas;

public enum IntegrationMode
{
    Mock = 0,
    Sandbox = 1,
    Production = 2
}
