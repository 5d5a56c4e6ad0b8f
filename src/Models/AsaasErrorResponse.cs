/*
 * Shapes an error reply as a list of code and description pairs; Errors stays null when no list is
 * supplied.
 */
using System.Collections.Generic;

namespace CYBEREL.DomainService.Payments.Asaas.Models
{
    public class AsaasErrorResponse
    {
        public List<AsaasError> Errors { get; set; }
    }

    public class AsaasError
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
