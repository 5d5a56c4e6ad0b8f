/*
 * Declares the settable fields of a request to create a charge. The billing type is held as a
 * string. The description and the installment and postal-service fields are nullable, so they can
 * stay unset.
 */
using CYBEREL.DomainService.Payments.Asaas.Enuns;

namespace CYBEREL.DomainService.Payments.Asaas;

public interface IPaymentCreateRequest
{
    long OrganizationId { get; set; }
    string Customer { get; set; }
    string BillingType { get; set; }
    decimal Value { get; set; }
    DateTime DueDate { get; set; }
    string? Description { get; set; }
    string ExternalReference { get; set; }
    int? InstallmentCount { get; set; }
    decimal? InstallmentValue { get; set; }
    bool? PostalService { get; set; }

}
