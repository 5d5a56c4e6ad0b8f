using System.Net;
using CYBEREL.Data;
using CYBEREL.DomainModel.Core.CustomExceptions;
using CYBEREL.DomainService.Payments.Asaas;

namespace Payments.Asaas.Tests
{
    /// <summary>
    /// The rules every gateway call rests on: the account key it goes out with, the answer to a
    /// failure, and the query string.
    /// </summary>
    [Collection("gateway")]
    public class AsaasServiceRulesTests
    {
        [Fact]
        public async Task AFailedGetLeavesATrackingRowAndThrowsWithTheGatewayStatus()
        {
            using var host = new TestHost();
            host.AddAccount(7, "");

            var ex = await Assert.ThrowsAsync<UserFriendlyException>(() => host.Service.CustomerGetList(new CustomerGetListRequest { OrganizationId = 7 }));

            Assert.Equal(HttpStatusCode.Unauthorized, ex.StatusCode);
            var row = Assert.Single(host.Repo<RequestConfigTracking>().Table);
            Assert.Equal(401, row.StatusCode);
            Assert.Equal("/api/v3/customers", row.RequestUrl);
            Assert.Null(row.RequestBody);
            Assert.Contains("errors", row.Response);
        }
    }
}
