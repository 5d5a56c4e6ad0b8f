/*
 * Runs each sync job of the background service against the shared gateway fixture and a test host.
 * It then checks the rows left in the local repositories and the requests that went out. Most
 * tests build a TestHost, add local accounts with fresh keys, and seed gateway records under those
 * keys through GatewayFixture.Seed. They then run one job once or twice and assert on repository
 * rows, host.Sent or host.Last. Tests that use a root account set the process-wide
 * RootOrganizationId variable, and Dispose puts it back after each test. The last test builds the
 * worker on a temporary SQLite file and drives a job through Hangfire.
 */
using Hangfire;
using Hangfire.Storage;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using CYBEREL.Data.Core;
using CYBEREL.DomainModel.Core.Enums;
using CYBEREL.DomainService.Payments.Asaas;
using CYBEREL.DomainService.Payments.Asaas.DomainModel;
using Payments.Asaas.Worker;

namespace Payments.Asaas.Tests
{
    /// <summary>
    /// The Hangfire jobs that pull gateway data into local rows, one short test a job, the worker's
    /// registration of them, and the rules they rest on.
    /// </summary>
    [Collection("gateway")]
    public class AsaasBackgroundSyncServiceTests : IDisposable
    {
        /// <summary>
        /// The formatted document used on local accounts. The gateway side is seeded and queried
        /// with its digits only, 12345678000199, so linking the two needs the punctuation dropped.
        /// </summary>
        private const string Cnpj = "12.345.678/0001-99";

        private readonly GatewayFixture _gateway;
        /// <summary>
        /// Read once per test, since xUnit makes a new instance of the class for each test.
        /// </summary>
        private readonly string _rootOrganizationId = Environment.GetEnvironmentVariable("RootOrganizationId");

        public AsaasBackgroundSyncServiceTests(GatewayFixture gateway)
        {
            _gateway = gateway;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RootOrganizationId", _rootOrganizationId);
        }

        [Fact]
        public async Task BalanceJobStoresTheGatewayBalanceOnTheAccount()
        {
            using var host = new TestHost();
            var key = TestHost.NewKey();
            var account = host.AddAccount(2, key);
            // A RECEIVED charge of 150.5 with no transfers makes the gateway balance 150.5, which
            // the job must copy onto the account row.
            await _gateway.Seed(key, "/payments", new { customer = "cus_1", billingType = "PIX", value = 150.5m, dueDate = "2024-05-01", status = "RECEIVED" });

            await host.Background.SyncBalance();

            Assert.Equal(150.5m, host.Repo<AsaasAccount>().Table.Single(x => x.Id == account.Id).CurrentBalance);
            // host.Last is the final request, so the balance call must be the job's last one, sent
            // with the account's own key.
            Assert.Equal(("GET", "/api/v3/finance/getCurrentBalance", key), (host.Last.Method, host.Last.Url, host.Last.Key));
        }

        [Fact]
        public async Task AccountJobStoresTheFirstWalletId()
        {
            using var host = new TestHost();
            var account = host.AddAccount(2, TestHost.NewKey());

            await host.Background.SyncAccount();

            // The wallet list is read again here, so the assertion holds only if it answers the
            // same first id the job saw.
            var wallets = await host.Service.AccountWallet(new BaseAsaasRequest { OrganizationId = 2 });
            Assert.Equal(wallets.Data[0].Id, host.Repo<AsaasAccount>().Table.Single(x => x.Id == account.Id).WalletId);
        }

        [Fact]
        public async Task AccountListJobLinksOnlyTheUserlessOrganization58AccountThroughTheRootAccount()
        {
            using var host = new TestHost();
            var (rootKey, remote) = await AddRootAndSubaccount(host);
            var account = host.AddAccount(58, TestHost.NewKey(), cpfCnpj: Cnpj);
            // Same organization and document as the row above, but with a user id; only the
            // userless row may be linked.
            var userAccount = host.AddAccount(58, TestHost.NewKey(), userId: 5, cpfCnpj: Cnpj);

            await host.Background.SyncAccountList();

            Assert.Equal(remote["id"].ToString(), account.AsaasId);
            Assert.Equal(remote["walletId"].ToString(), account.WalletId);
            Assert.Null(userAccount.AsaasId);
            // The lookup must go out with the root key, the document in digits only and
            // offset=0&limit=0, and must be the last request sent.
            Assert.Equal(("GET", "/api/v3/accounts?cpfCnpj=12345678000199&offset=0&limit=0", rootKey), (host.Last.Method, host.Last.Url, host.Last.Key));
        }

        [Fact]
        public async Task KeyRedefinitionJobReplacesTheStoredKeyWithTheGatewaysNewOne()
        {
            using var host = new TestHost();
            var (rootKey, remote) = await AddRootAndSubaccount(host);
            var oldKey = TestHost.NewKey();
            var account = host.AddAccount(58, oldKey, cpfCnpj: Cnpj);

            await host.Background.SyncRedefineApiKeyAccountList();

            var list = await host.Service.AccountGetList(new AccountGetListRequest { CpfCnpj = "12345678000199", UseRootAccount = true });
            // The old key must be gone, and the new one must equal the key that the root account's
            // list now shows for the subaccount.
            Assert.NotEqual(oldKey, account.ApiKey);
            Assert.Equal(list.Data[0].ApiKey, host.Repo<AsaasAccount>().Table.Single(x => x.Id == account.Id).ApiKey);
            Assert.Equal(remote["id"].ToString(), account.AsaasId);
            // The key change must be sent with the root key, not with the subaccount's old key.
            Assert.Contains(host.Sent, x => x.Method == "POST" && x.Url == "/api/v3/accounts/redefineApiKey" && x.Key == rootKey);
        }

        [Fact]
        public async Task CustomerJobPagesUntilHasMoreIsFalseAndNeverDuplicatesADocument()
        {
            using var host = new TestHost();
            var key = TestHost.NewKey();
            host.AddAccount(2, key);
            for (var i = 0; i < 11; i++)
            {
                await _gateway.Seed(key, "/customers", new { name = "C" + i, cpfCnpj = $"000.000.000-{i:D2}" });
            }
            // Once punctuation is dropped, this document 00000000003 equals C3's 000.000.000-03.
            // The twelve gateway records must therefore give eleven rows, with C3 kept.
            await _gateway.Seed(key, "/customers", new { name = "Same", cpfCnpj = "00000000003" });
            var otherKey = TestHost.NewKey();
            host.AddAccount(3, otherKey);
            // The same document under organization 3 still gets its own row, so duplicates are
            // judged only within one organization.
            await _gateway.Seed(otherKey, "/customers", new { name = "Other", cpfCnpj = "00000000003" });

            await host.Background.SyncCustomer();
            // A second run must neither add rows nor overwrite C3 with Same.
            await host.Background.SyncCustomer();

            var rows = host.Repo<AsaasCustomer>().Table.Where(x => x.OrganizationId == 2).ToList();
            Assert.Equal(11, rows.Count);
            Assert.Equal("C3", rows.Single(x => x.CpfCnpj == "00000000003").Name);
            Assert.Equal("Other", host.Repo<AsaasCustomer>().Table.Single(x => x.OrganizationId == 3).Name);
            // Each run asks offset 0, gets 10 records with hasMore set, asks offset 10, gets the
            // last 2 and stops. Two runs therefore give 0, 10, 0, 10 under this key.
            Assert.Equal(new[] { 0, 10, 0, 10 }, host.Sent.Where(x => x.Key == key).Select(x => int.Parse(x.Url.Split("offset=")[1].Split('&')[0])));
        }

        [Fact]
        public async Task FinancialTransactionAndTransferJobsInsertOnceAndUpdateOnTheNextRun()
        {
            using var host = new TestHost();
            var key = TestHost.NewKey();
            host.AddAccount(2, key);
            var fin = await _gateway.Seed(key, "/financialTransactions", new { value = 10m, balance = 10m, type = "PAYMENT_RECEIVED", date = "2024-03-15", description = "first" });
            var tra = await _gateway.Seed(key, "/transfers", new { value = 4m, netValue = 4m, type = "PIX" });

            await host.Background.SyncFinancialTransactions();
            await host.Background.SyncTransfer();
            // Seeding on the record's own path changes its fields, so the next run sees value 12
            // and description second for the same id.
            await _gateway.Seed(key, "/financialTransactions/" + fin["id"], new { value = 12m, description = "second" });
            await _gateway.Seed(key, "/transfers/" + tra["id"], new { status = "DONE", value = 5m });
            await host.Background.SyncFinancialTransactions();
            await host.Background.SyncTransfer();

            // Assert.Single fails on a second row, so the second run must update the existing row
            // rather than insert one.
            var transaction = Assert.Single(host.Repo<AsaasFinancialTransaction>().Table);
            Assert.Equal((fin["id"].ToString(), 12m, "second", 2L), (transaction.AsaasId, transaction.Value, transaction.Description, transaction.OrganizationId));
            var transfer = Assert.Single(host.Repo<AsaasTransfer>().Table);
            Assert.Equal((tra["id"].ToString(), "DONE", 5m, "PIX"), (transfer.AsaasId, transfer.Status, transfer.Value, transfer.Type));
            // 2024-03-05 is ten days before the seeded transaction's date, 2024-03-15.
            Assert.Contains(host.Sent, x => x.Url.StartsWith("/api/v3/financialTransactions?startDate=2024-03-05"));
        }

        [Fact]
        public async Task PaymentJobUpdatesOnlyThePaymentsOfSynchronizingOrSynchronizedCustomers()
        {
            using var host = new TestHost();
            var key = TestHost.NewKey();
            host.AddAccount(2, key);
            var log = new ErrorLog();
            host.Get<ILoggerFactory>().AddProvider(log);
            var payments = new List<AsaasPayment>();
            AsaasCustomer customer = null;
            // Four cases, each with a paid date: a Synchronizing customer, a Synchronized one, one
            // with no state, and a Synchronized one whose paymentDate "soon" is not a date.
            foreach (var (state, paid) in new (EnumDataState?, string)[] { (EnumDataState.Synchronizing, "2024-05-02"), (EnumDataState.Synchronized, "2024-05-02"), (null, "2024-05-02"), (EnumDataState.Synchronized, "soon") })
            {
                var remote = await _gateway.Seed(key, "/customers", new { name = "C", cpfCnpj = "1" });
                var charge = await _gateway.Seed(key, "/payments", new { customer = remote["id"].ToString(), billingType = "PIX", value = 9m, dueDate = "2024-05-01", status = "RECEIVED", paymentDate = paid, invoiceUrl = "https://pay/1" });
                customer = host.Repo<AsaasCustomer>().Insert(new AsaasCustomer { AsaasId = remote["id"].ToString(), OrganizationId = 2, EnumDataState = state });
                payments.Add(host.Repo<AsaasPayment>().Insert(new AsaasPayment { AsaasId = charge["id"].ToString(), OrganizationId = 2, Status = "PENDING" }));
            }

            await host.Background.SyncPayment();

            // Only the first two payments change. The stateless customer's payment is left alone,
            // and the one with the unreadable date stays PENDING.
            Assert.Equal(new[] { "RECEIVED", "RECEIVED", "PENDING", "PENDING" }, payments.Select(x => host.Repo<AsaasPayment>().Table.Single(p => p.Id == x.Id).Status));
            Assert.Equal((new DateTime(2024, 5, 2), "https://pay/1"), (payments[0].PaymentDate, payments[0].InvoiceUrl));
            // customer holds the last one inserted, the "soon" case. That case's id must appear in
            // the single error logged, and no other case may log one.
            Assert.Equal($"asaas-sync-payment-customerid-{customer.Id}", Assert.Single(log.Errors));
        }

        [Fact]
        public async Task WebhookJobGivesTheThreeWebhookAddressesTheSettings()
        {
            using var host = new TestHost();
            host.AddAccount(2, TestHost.NewKey());

            await host.Background.SyncWebhook();

            var request = new BaseAsaasRequest { OrganizationId = 2 };
            // Read back in the order payment, invoice, transfer, which the next assertion checks
            // against each URL's last segment.
            var hooks = new[] { await host.Service.WebHookGet(request), await host.Service.WebHookInvoiceGet(request), await host.Service.WebHookTransferGet(request) };
            Assert.Equal(new[] { "payment", "invoice", "transfer" }, hooks.Select(x => x.Url.Split('/')[^1]));
            Assert.All(hooks, x => Assert.Equal((true, false, 3, "contact@vendor.example"), (x.Enabled, x.Interrupted, x.ApiVersion, x.Email)));
        }

        [Fact]
        public async Task OneFailingAccountIsLoggedWhileTheOthersStillSync()
        {
            using var host = new TestHost();
            var log = new ErrorLog();
            host.Get<ILoggerFactory>().AddProvider(log);
            // A key of one space. The tracking rows checked below show that each of its calls ends
            // in 401.
            var refused = host.AddAccount(2, " ");
            var key = TestHost.NewKey();
            host.AddAccount(3, key);
            await _gateway.Seed(key, "/transfers", new { value = 4m, type = "PIX" });

            await host.Background.SyncTransfer();
            await host.Background.SyncCustomer();

            // Organization 3's transfer is still stored after the failure of organization 2's
            // account.
            Assert.Equal(3, Assert.Single(host.Repo<AsaasTransfer>().Table).OrganizationId);
            // Each job logs one error for the refused account, named by job and account id, and
            // goes on with the other accounts.
            Assert.Equal(new[] { $"asaas-sync-transfer-{refused.Id}", $"asaas-sync-customer-{refused.Id}" }, log.Errors);
            // Exactly two tracking rows, both 401, so the calls that succeed leave no row in this
            // table.
            Assert.Equal(new[] { 401, 401 }, host.Repo<CYBEREL.Data.RequestConfigTracking>().Table.Select(x => x.StatusCode));
        }

        [Fact]
        public async Task WorkerRegistersEveryJobAndATriggeredCustomerJobStoresTheCustomers()
        {
            var file = Path.Combine(Path.GetTempPath(), $"asaas-worker-{Guid.NewGuid():N}.db");
            // A fresh file per run, so nothing stored by an earlier run is seen.
            using var host = AsaasWorker.Build($"Data Source={file}");
            await host.StartAsync();
            try
            {
                var ids = host.Services.GetRequiredService<JobStorage>().GetConnection().GetRecurringJobs().Select(x => x.Id);
                // Both sides are ordered, so the assertion does not rest on the order in which
                // storage returns recurring jobs.
                Assert.Equal(new[] { "balance", "account", "account-list", "account-list-redefine-apikey", "customer", "financialtransactions", "payment", "transfer", "webhook" }.Select(x => "asaas-sync-" + x).Order(), ids.Order());
                var key = TestHost.NewKey();
                using (var scope = host.Services.CreateScope())
                {
                    scope.ServiceProvider.GetRequiredService<IRepository<AsaasAccount>>().Insert(new AsaasAccount { OrganizationId = 4, ApiKey = key });
                }
                await _gateway.Seed(key, "/customers", new { name = "A", cpfCnpj = "111.111.111-11" });
                await _gateway.Seed(key, "/customers", new { name = "B", cpfCnpj = "22.222.222/0001-22" });

                // Trigger only enqueues the job, so the result is polled for below.
                host.Services.GetRequiredService<IRecurringJobManager>().Trigger("asaas-sync-customer");

                var documents = new List<string>();
                // Polls every 200 ms, for at most 20 seconds, until both customers are present,
                // opening a new scope for each read.
                for (var waited = 0; waited < 20000 && documents.Count < 2; waited += 200)
                {
                    await Task.Delay(200);
                    using var scope = host.Services.CreateScope();
                    documents = scope.ServiceProvider.GetRequiredService<IRepository<AsaasCustomer>>().Table.Where(x => x.OrganizationId == 4).Select(x => x.CpfCnpj).ToList();
                }
                // Both documents must be stored with digits only, whatever their punctuation on
                // the gateway.
                Assert.Equal(new[] { "11111111111", "22222222000122" }, documents.Order());
            }
            finally
            {
                await host.StopAsync();
                // Pooled SQLite connections keep the file open; clearing them lets File.Delete
                // remove it.
                SqliteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        private async Task<(string, System.Text.Json.Nodes.JsonNode)> AddRootAndSubaccount(TestHost host)
        {
            // Process-wide; Dispose restores the value that was read when the test started.
            Environment.SetEnvironmentVariable("RootOrganizationId", "999");
            var rootKey = TestHost.NewKey();
            host.AddAccount(999, rootKey);
            // Created under the root key, so on the gateway side the subaccount belongs to the
            // root account.
            return (rootKey, await _gateway.Seed(rootKey, "/accounts", new { name = "Sub", cpfCnpj = "12345678000199" }));
        }

        /// <summary>
        /// Provider and logger in one: every category gets this same instance, and only Error
        /// messages are kept, formatted and in the order they were logged.
        /// </summary>
        private sealed class ErrorLog : ILoggerProvider, ILogger
        {
            public List<string> Errors { get; } = new();

            public ILogger CreateLogger(string name) => this;

            public IDisposable BeginScope<TState>(TState state) => null;

            public bool IsEnabled(LogLevel level) => true;

            public void Log<TState>(LogLevel level, EventId id, TState state, Exception ex, Func<TState, Exception, string> format)
            {
                if (level == LogLevel.Error)
                {
                    Errors.Add(format(state, ex));
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
