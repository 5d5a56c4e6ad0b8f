/*
 * Bank lookup row whose CodeName joins code and name, so Code "341" and Name "Alpha" give "341 -
 * Alpha".
 */
namespace CYBEREL.DomainService.Payments.Asaas.DomainModel
{
    public class AsaasBank : CYBEREL.DomainModel.Core.BaseEntity
    {

        public string Code { get; set; }
        public string Name { get; set; }
        public string CodeName => $"{Code} - {Name}";
    }
}
