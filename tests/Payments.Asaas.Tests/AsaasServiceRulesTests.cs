/*
 * Checks the rules the Asaas service applies around every gateway call, using a fresh TestHost per
 * test that is disposed at the end. The rules are: which stored account's key a call goes out
 * with, chosen from the request's organization and user, the signed-in claims, or a parent or root
 * account; how a failure is answered; and how a list request becomes a query string. host.Last
 * holds the most recent outgoing call, and failed calls are recorded in the RequestConfigTracking
 * repository.
 */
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
        public async Task TheKeyComesFromTheRequestsOrganizationAndUserElseTheOrganizationWideAccount()
        {
            // Organization 5 gets two accounts, one bound to user 9 and one with no user, so the
            // three calls below can each be told apart by the key they carry.
            using var host = new TestHost();
            var userKey = TestHost.NewKey();
            var organizationKey = TestHost.NewKey();
            host.AddAccount(5, userKey, userId: 9);
            host.AddAccount(5, organizationKey);

            await host.Service.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = 5, UserId = 9 });
            Assert.Equal(userKey, host.Last.Key);
            // User 10 has no account of its own in organization 5, so the key falls back to the
            // organization-wide one, as it does for the call with no user at all.
            await host.Service.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = 5, UserId = 10 });
            Assert.Equal(organizationKey, host.Last.Key);
            await host.Service.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = 5 });
            Assert.Equal(organizationKey, host.Last.Key);
        }

        [Fact]
        public async Task TheSignedInUsersClaimsChooseTheKeyWhenTheRequestDoesNot()
        {
            // The host's signed-in identity carries organization 6 and user 3, and these claims
            // decide the key when a request leaves them out.
            using var host = new TestHost(organizationId: 6, userId: 3);
            var key = TestHost.NewKey();
            host.AddAccount(6, key, userId: 3);
            host.AddAccount(6, TestHost.NewKey());
            host.AddAccount(7, TestHost.NewKey(), userId: 4);

            // CustomerGet takes no request object, so only the claims can choose the account;
            // organization 6's user-3 key wins over its organization-wide one.
            await host.Service.CustomerGet("cus_unknown");
            Assert.Equal(key, host.Last.Key);
            // The request sets user 4 but no organization, and the key is still user 3's in
            // organization 6, not organization 7's account for user 4.
            await host.Service.GetCurrentBalance(new BaseAsaasRequest { UserId = 4 });
            Assert.Equal(key, host.Last.Key);
        }

        [Fact]
        public async Task TheParentAndRootAccountsAreChosenOnRequest()
        {
            using var host = new TestHost();
            var parentKey = TestHost.NewKey();
            var rootKey = TestHost.NewKey();
            var parent = host.AddAccount(20, parentKey);
            var root = host.AddAccount(30, rootKey);
            host.AddAccount(21, TestHost.NewKey(), parentId: parent.Id);
            host.AddAccount(22, TestHost.NewKey(), parentId: 999);
            host.AddAccount(23, TestHost.NewKey());
            // The root account is read from this process-wide environment variable as a stored
            // account Id. The finally block clears it so other tests never see it.
            Environment.SetEnvironmentVariable("AsaasRootAccountId", root.Id.ToString());
            try
            {
                // Organization 21 points at account 20 as its parent, so UseParentAccount sends
                // its key.
                await host.Service.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = 21, UseParentAccount = true });
                Assert.Equal(parentKey, host.Last.Key);
                // Organization 23 has no parent, so UseParentAccount falls back to the root
                // account.
                await host.Service.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = 23, UseParentAccount = true });
                Assert.Equal(rootKey, host.Last.Key);
                // UseRootAccount takes the root key even though organization 21 has a parent.
                await host.Service.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = 21, UseRootAccount = true });
                Assert.Equal(rootKey, host.Last.Key);
                // Organization 22 names parent Id 999, which no stored account has, so the lookup
                // throws instead of falling back.
                await Assert.ThrowsAsync<InvalidOperationException>(() => host.Service.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = 22, UseParentAccount = true }));

                // Once the root Id names no account either, the fallback for a parentless
                // organization throws as well.
                Environment.SetEnvironmentVariable("AsaasRootAccountId", "999");
                await Assert.ThrowsAsync<InvalidOperationException>(() => host.Service.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = 23, UseParentAccount = true }));
            }
            finally
            {
                Environment.SetEnvironmentVariable("AsaasRootAccountId", null);
            }
        }

        [Fact]
        public async Task ANotFoundIsNullWhileAnyOtherFailureIsTrackedAndThrown()
        {
            using var host = new TestHost();
            host.AddAccount(7, TestHost.NewKey());
            host.AddAccount(8, "");

            // An unknown subscription reads as null, and the empty tracking table shows that a
            // not-found answer is not recorded.
            Assert.Null(await host.Service.SubscriptionGet("sub_unknown", new BaseAsaasRequest { OrganizationId = 7 }));
            Assert.Empty(host.Repo<RequestConfigTracking>().Table);

            // A customer sent without CpfCnpj is refused with 400. The refusal is raised as
            // UserFriendlyException carrying the gateway status, and exactly one tracking row is
            // written with HasError set, the posted body, and the same text as the exception
            // message.
            var refused = await Assert.ThrowsAsync<UserFriendlyException>(() => host.Service.CustomerCreate(new CustomerCreateRequest { OrganizationId = 7, Name = "No document" }));
            Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
            var posted = Assert.Single(host.Repo<RequestConfigTracking>().Table);
            Assert.True(posted.HasError);
            Assert.Contains("No document", posted.RequestBody);
            Assert.Equal(posted.Response, refused.Message);

            // Organization 8's account draws a 401, which is raised the same way with that status.
            var unauthorized = await Assert.ThrowsAsync<UserFriendlyException>(() => host.Service.CustomerGetList(new CustomerGetListRequest { OrganizationId = 8 }));
            Assert.Equal(HttpStatusCode.Unauthorized, unauthorized.StatusCode);
            // Rows are ordered by Id to pick the latest. It records the status as a number, the
            // path called, and no body because the call was a GET.
            var got = host.Repo<RequestConfigTracking>().Table.OrderBy(x => x.Id).Last();
            Assert.Equal(401, got.StatusCode);
            Assert.Equal("/api/v3/customers", got.RequestUrl);
            Assert.Null(got.RequestBody);
        }

        [Fact]
        public async Task TheQueryStringIsCamelCaseWithoutNullsOrAccountFieldsAndDateCreatedIsALowerBound()
        {
            using var host = new TestHost();
            host.AddAccount(9, TestHost.NewKey(), userId: 2);

            // OrganizationId, UserId and UseParentAccount are set but must not appear in the
            // query. The parts are sorted before comparing because their order is not fixed.
            await host.Service.TransferGetList(new TransferListRequest { OrganizationId = 9, UserId = 2, UseParentAccount = false, DateCreated = "2024-03-05", Limit = 5 });
            Assert.Equal("/api/v3/transfers", host.Last.Url.Split('?')[0]);
            var query = host.Last.Url.Split('?')[1].Split('&');
            // DateCreated is sent as the lower bound dateCreated[ge], and offset=0 appears even
            // though no offset was set.
            Assert.Equal(new[] { "dateCreated[ge]=2024-03-05", "limit=5", "offset=0" }, query.OrderBy(x => x));

            // A set CpfCnpj appears under its camel-case name; when it is left null, the name is
            // dropped from the URL entirely.
            await host.Service.CustomerGetList(new CustomerGetListRequest { OrganizationId = 9, UserId = 2, CpfCnpj = "123.456" });
            Assert.Contains("cpfCnpj=123.456", host.Last.Url);
            await host.Service.CustomerGetList(new CustomerGetListRequest { OrganizationId = 9, UserId = 2 });
            Assert.DoesNotContain("cpfCnpj", host.Last.Url);
        }
    }
}
