/*
 * Drives AsaasSyncService end to end. Each test builds a TestHost with an account row and key,
 * seeds records into the gateway served by the shared GatewayFixture, runs one sync job, and then
 * checks both the requests the host recorded and the rows saved in the database. Create jobs
 * either POST a new record or, when the local row already has an AsaasId, copy the gateway's
 * values back without posting. Refresh jobs copy a gateway record onto a local row, or mark the
 * row NotFound with a Restore command when the gateway has no such record. Delete jobs only remove
 * local rows.
 */
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using CYBEREL.Data;
using CYBEREL.DomainModel.Core;
using CYBEREL.DomainService.Payments.Asaas;
using CYBEREL.DomainService.Payments.Asaas.DomainModel;

namespace Payments.Asaas.Tests
{
    /// <summary>
    /// AsaasSyncService against the stand-in: each job leaves the local row linked to the gateway,
    /// and the branches (copy back or create, NotFound, type guards) behave as the code says.
    /// </summary>
    [Collection("gateway")]
    public class AsaasSyncServiceTests
    {
        /// <summary>
        /// The organization that Host signs in as and that its account row belongs to; it is also
        /// the OrganizationId put into the BaseAsaasRequest objects built here.
        /// </summary>
        private const long Org = 5;
        /// <summary>
        /// Shared by every test in the "gateway" collection; each test seeds its gateway records
        /// under a key it has just generated.
        /// </summary>
        private readonly GatewayFixture _fixture;

        public AsaasSyncServiceTests(GatewayFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Creating a subaccount under a parent sends the POST with the parent's key, then stores
        /// the key and wallet returned by the gateway on the new local row.
        /// </summary>
        [Fact]
        public async Task AccountCreateStoresTheNewSubaccountsWalletAndKey()
        {
            // This host is built without an organization, so the only key it can sign with comes
            // from the parent row added below.
            using var host = new TestHost();
            var parentKey = TestHost.NewKey();
            // The Id of this row becomes AsaasParentAccountId below, and the expected request on
            // the next assertion carries this row's key.
            var parent = host.AddAccount(900, parentKey);

            await host.Sync.AccountCreate(new AsaasAccount { OrganizationId = Org, AsaasParentAccountId = parent.Id, Name = "Sub", CpfCnpj = "52998224725", Email = "s@x.com" });

            Assert.Equal(new SentRequest("POST", "/api/v3/accounts", parentKey), host.Last);
            var row = Read(host, db => db.Set<AsaasAccount>().Single(x => x.OrganizationId == Org));
            // The stored ApiKey must be the one returned by the gateway, recognisable by the
            // prefix the gateway puts on the keys it issues.
            Assert.StartsWith("$stand_in_", row.ApiKey);
            // The new subaccount's wallet id and gateway id are expected to be the same value.
            Assert.Equal(row.WalletId, row.AsaasId);
            var wallet = await host.Service.AccountWallet(new BaseAsaasRequest { OrganizationId = Org });
            // The wallet lookup for Org, made through the service, finds exactly one wallet, and
            // it is the one saved on the row.
            Assert.Equal(row.WalletId, wallet.Data.Single().Id);
        }

        /// <summary>
        /// The balance counts only settled payments, minus transfers, and each of the three
        /// UpdateBalance overloads both returns the figure and saves it on the account row.
        /// </summary>
        [Fact]
        public async Task UpdateBalanceStoresReceivedPaymentsLessTransfers()
        {
            using var host = Host(out var key);
            var account = host.Repo<AsaasAccount>().Table.Single();
            // Settled statuses sum to 100 RECEIVED + 50 CONFIRMED + 25 RECEIVED_IN_CASH = 175,
            // while the 1000 PENDING charge is left out.
            foreach (var (status, value) in new[] { ("RECEIVED", 100), ("CONFIRMED", 50), ("RECEIVED_IN_CASH", 25), ("PENDING", 1000) })
            {
                await SeedPayment(key, value, status);
            }
            // A transfer of 30 is subtracted: 175 − 30 = 145.
            await _fixture.Seed(key, "/transfers", new { value = 30 });

            Assert.Equal(145m, await host.Sync.UpdateBalance(account.Id));
            Assert.Equal(145m, Read(host, db => db.Set<AsaasAccount>().Single().CurrentBalance));

            // Another received payment of 5 gives 145 + 5 = 150.
            await SeedPayment(key, 5, "RECEIVED");
            // The cast picks the int overload, which reaches the same account as the long one.
            Assert.Equal(150m, await host.Sync.UpdateBalance((int)account.Id));
            Assert.Equal(150m, Read(host, db => db.Set<AsaasAccount>().Single().CurrentBalance));

            await SeedPayment(key, 10, "RECEIVED");
            // A detached instance that carries only Id and OrganizationId; the entity overload
            // writes 150 + 10 = 160 onto this very object and also saves it to the row.
            var copy = new AsaasAccount { Id = account.Id, OrganizationId = Org };
            Assert.Equal(160m, await host.Sync.UpdateBalance(copy));
            Assert.Equal(160m, copy.CurrentBalance);
            Assert.Equal(160m, Read(host, db => db.Set<AsaasAccount>().Single().CurrentBalance));
        }

        /// <summary>
        /// A bill without an AsaasId takes the create branch: one POST, and the row gets the new
        /// gateway id.
        /// </summary>
        [Fact]
        public async Task BillCreateLinksTheRowToTheNewGatewayBill()
        {
            using var host = Host(out var key);

            await host.Sync.BillCreate(new AsaasBill { IdentificationField = "83690000001", Description = "Energy", Value = 120, DueDate = "2030-01-10" });

            Assert.Contains(new SentRequest("POST", "/api/v3/bill", key), host.Sent);
            // AssertSynced checks that AsaasId is set, the status is Synced and the command is
            // None, then hands the row back for the next step.
            var row = AssertSynced(Read(host, db => db.Set<AsaasBill>().Single()));
            // A direct GET confirms that the gateway's bill carries the local description.
            Assert.Equal("Energy", (await Gateway(key, "/bill/" + row.AsaasId))["description"].ToString());
        }

        /// <summary>
        /// A new credit bureau report is posted and linked, and the CpfCnpj can be read back by id
        /// through the service.
        /// </summary>
        [Fact]
        public async Task CreditBureauReportCreateLinksTheRowToTheNewGatewayReport()
        {
            using var host = Host(out var key);

            await host.Sync.CreditBureauReportCreate(new AsaasCreditBureauReport { CpfCnpj = "52998224725", State = "SP", Customer = "cus_1" });

            Assert.Contains(new SentRequest("POST", "/api/v3/creditBureauReport", key), host.Sent);
            var row = AssertSynced(Read(host, db => db.Set<AsaasCreditBureauReport>().Single()));
            Assert.Equal("52998224725", (await host.Service.CreditBureauReportGetById(row.AsaasId)).CpfCnpj);
        }

        /// <summary>
        /// A second customer with the same CpfCnpj is not posted again; its row is linked to the
        /// customer created first.
        /// </summary>
        [Fact]
        public async Task CustomerCreateCreatesOnceThenLinksBySameCpfCnpj()
        {
            using var host = Host(out var key);

            await host.Sync.CustomerCreate(new AsaasCustomer { Name = "Ana", CpfCnpj = "52998224725", OrganizationId = Org });
            await host.Sync.CustomerCreate(new AsaasCustomer { Name = "Ana again", CpfCnpj = "52998224725", OrganizationId = Org });

            // Exactly one POST to customers across both calls.
            Assert.Single(host.Sent, r => r == new SentRequest("POST", "/api/v3/customers", key));
            var rows = Read(host, db => db.Set<AsaasCustomer>().OrderBy(x => x.Id).ToList());
            AssertSynced(rows[0]);
            AssertSynced(rows[1]);
            // Both rows share one gateway id.
            Assert.Equal(rows[0].AsaasId, rows[1].AsaasId);
            // The second row keeps its own local name, while the gateway customer keeps the first
            // name, so linking overwrites neither side.
            Assert.Equal("Ana again", rows[1].Name);
            Assert.Equal("Ana", (await host.Service.CustomerGet(rows[0].AsaasId)).Name);
        }

        /// <summary>
        /// A second fiscal info create does not post; it copies the gateway's existing fiscal info
        /// into the new local row instead.
        /// </summary>
        [Fact]
        public async Task CustomerFiscalInfoCreateCreatesOnceThenCopiesTheGatewaysBack()
        {
            using var host = Host(out var key);

            await host.Sync.CustomerFiscalInfoCreate(new AsaasCustomerFiscalInfo { Email = "first@x.com", RpsSerie = "E" });
            await host.Sync.CustomerFiscalInfoCreate(new AsaasCustomerFiscalInfo { Email = "second@x.com" });

            Assert.Single(host.Sent, r => r == new SentRequest("POST", "/api/v3/customerFiscalInfo", key));
            Assert.Equal("first@x.com", (await host.Service.CustomerFiscalInfoGet()).Email);
            var rows = Read(host, db => db.Set<AsaasCustomerFiscalInfo>().OrderBy(x => x.Id).ToList());
            Assert.All(rows, r => Assert.Equal(EnumSyncStatus.Synced, r.EnumSyncStatus));
            Assert.Equal("first@x.com", rows[1].Email);
            Assert.Equal("E", rows[1].RpsSerie);
        }

        /// <summary>
        /// A new invoice is posted, and its service description can be read back by the new id.
        /// </summary>
        [Fact]
        public async Task InvoiceCreateLinksTheRowToTheNewGatewayInvoice()
        {
            using var host = Host(out var key);

            await host.Sync.InvoiceCreate(new AsaasInvoice { ServiceDescription = "Consulting", Value = 100, EffectiveDate = "2030-01-05", Payment = "pay_1", Iss = 5 });

            Assert.Contains(new SentRequest("POST", "/api/v3/invoices", key), host.Sent);
            var row = AssertSynced(Read(host, db => db.Set<AsaasInvoice>().Single()));
            Assert.Equal("Consulting", (await host.Service.InvoiceGetById(row.AsaasId)).ServiceDescription);
        }

        /// <summary>
        /// A new charge is posted, and its value of 100 is read back from the gateway using the
        /// row's AsaasId.
        /// </summary>
        [Fact]
        public async Task PaymentCreateLinksTheRowToTheNewGatewayCharge()
        {
            using var host = Host(out var key);

            await host.Sync.PaymentCreate(new AsaasPayment { Customer = "cus_1", BillingType = "BOLETO", Value = 100, DueDate = new DateTime(2030, 1, 10), Description = "Fee" });

            Assert.Contains(new SentRequest("POST", "/api/v3/payments", key), host.Sent);
            var row = Read(host, db => db.Set<AsaasPayment>().Single());
            Assert.Equal(100m, (await host.Service.PaymentSingleChargeGet(row.AsaasId, null)).Value);
        }

        /// <summary>
        /// A new dunning is posted, and RecoverieGetById reads it back with the payment it belongs
        /// to.
        /// </summary>
        [Fact]
        public async Task PaymentDunningCreateLinksTheRowToTheNewGatewayDunning()
        {
            using var host = Host(out var key);

            await host.Sync.PaymentDunningCreate(new AsaasPaymentDunning { Payment = "pay_1", Description = "Overdue", Type = "CREDIT_BUREAU" });

            Assert.Contains(new SentRequest("POST", "/api/v3/paymentDunnings", key), host.Sent);
            var row = AssertSynced(Read(host, db => db.Set<AsaasPaymentDunning>().Single()));
            Assert.Equal("pay_1", (await host.Service.RecoverieGetById(row.AsaasId)).Payment);
        }

        /// <summary>
        /// A new anticipation is posted and linked to the gateway record for pay_1.
        /// </summary>
        [Fact]
        public async Task ReceivableAnticipationCreateLinksTheRowToTheNewGatewayAnticipation()
        {
            using var host = Host(out var key);

            await host.Sync.ReceivableAnticipationCreate(new AsaasReceivableAnticipation { Payment = "pay_1", AgreementSignature = "Ana" });

            Assert.Contains(new SentRequest("POST", "/api/v3/anticipations", key), host.Sent);
            var row = AssertSynced(Read(host, db => db.Set<AsaasReceivableAnticipation>().Single()));
            Assert.Equal("pay_1", (await host.Service.ReceivableAnticipationGet(row.AsaasId)).Payment);
        }

        /// <summary>
        /// Subscriptions are created both with nested discount, fine and interest objects and with
        /// those objects left null.
        /// </summary>
        [Fact]
        public async Task SubscriptionCreateLinksTheRowToTheNewGatewaySubscription()
        {
            using var host = Host(out var key);

            await host.Sync.SubscriptionCreate(new AsaasSubscription
            {
                OrganizationId = Org, Customer = "cus_1", BillingType = "BOLETO", Cycle = "MONTHLY", Value = 29.9m, NextDueDate = "2030-01-01",
                Discount = new AsaasDiscount { Value = 1, DueDateLimitDays = 2 }, Fine = new AsaasFine { Value = 2 }, Interest = new AsaasInterest { Value = 3 },
            });
            // Discount and Interest are null and Fine is unset, so the create has to cope with
            // missing nested objects.
            await host.Sync.SubscriptionCreate(new AsaasSubscription { OrganizationId = Org, Customer = "cus_2", BillingType = "PIX", Cycle = "MONTHLY", Value = 49.9m, NextDueDate = "2030-01-01", Discount = null, Interest = null });

            Assert.Contains(new SentRequest("POST", "/api/v3/subscriptions", key), host.Sent);
            var rows = Read(host, db => db.Set<AsaasSubscription>().OrderBy(x => x.Id).ToList());
            var remote = await host.Service.SubscriptionGet(AssertSynced(rows[0]).AsaasId, new BaseAsaasRequest { OrganizationId = Org });
            Assert.Equal(29.9m, remote.Value);
            // The nested discount value of 1 reached the gateway.
            Assert.Equal(1m, remote.Discount.Value);
            Assert.Equal(49.9m, (await host.Service.SubscriptionGet(AssertSynced(rows[1]).AsaasId, new BaseAsaasRequest { OrganizationId = Org })).Value);
        }

        /// <summary>
        /// The transfer owner is looked up by CpfCnpj among account rows. ASAAS_ACCOUNT transfers
        /// send the owner's WalletId, and BANK_ACCOUNT transfers send the owner's BirthDate.
        /// </summary>
        [Fact]
        public async Task TransferCreateSendsTheOwnersWalletOrBirthDateAndLinksTheRow()
        {
            using var host = Host(out var key);
            // The owner row belongs to organization 77, not Org; the test expects it to be found
            // by CpfCnpj alone.
            host.Repo<AsaasAccount>().Insert(new AsaasAccount { OrganizationId = 77, CpfCnpj = "52998224725", WalletId = "wal-owner", BirthDate = new DateTime(1990, 5, 1) });

            await host.Sync.TransferCreate(new AsaasTransfer { Type = "ASAAS_ACCOUNT", CpfCnpj = "52998224725", Value = 10 });
            await host.Sync.TransferCreate(new AsaasTransfer { Type = "BANK_ACCOUNT", CpfCnpj = "52998224725", Value = 20, Code = "001", OwnerName = "Ana", Account = "123" });

            // Both transfers are posted with Org's key, not with a key of the owner's.
            Assert.Equal(2, host.Sent.Count(r => r == new SentRequest("POST", "/api/v3/transfers", key)));
            var rows = Read(host, db => db.Set<AsaasTransfer>().OrderBy(x => x.Id).ToList());
            // walletId is read from the raw gateway JSON with a direct GET.
            Assert.Equal("wal-owner", (await Gateway(key, "/transfers/" + AssertSynced(rows[0]).AsaasId))["walletId"].ToString());
            var bank = await host.Service.TransferSingleGet(AssertSynced(rows[1]).AsaasId);
            // The birth date arrives as bankAccount.ownerBirthDate, next to the account number
            // "123".
            Assert.Equal(new DateTime(1990, 5, 1), bank.BankAccount.OwnerBirthDate);
            Assert.Equal("123", bank.BankAccount.Account);
        }

        [Fact]
        public async Task TransferCreateSkipsOtherTypesAndMarksAnUnknownOwnerNotFound()
        {
            using var host = Host(out _);
            var pix = new AsaasTransfer { Type = "PIX", CpfCnpj = "52998224725", Value = 10 };

            // A PIX transfer is returned as the same instance, with no request sent and no row
            // saved.
            Assert.Same(pix, await host.Sync.TransferCreate(pix));
            Assert.Empty(host.Sent);
            Assert.Equal(0, Read(host, db => db.Set<AsaasTransfer>().Count()));

            // No account row has this CpfCnpj.
            var orphan = await host.Sync.TransferCreate(new AsaasTransfer { Type = "ASAAS_ACCOUNT", CpfCnpj = "00000000000", Value = 10 });

            Assert.Equal(EnumSyncStatus.NotFound, orphan.EnumSyncStatus);
            // The orphan is still saved, marked NotFound, and nothing is posted for it.
            Assert.Equal(EnumSyncStatus.NotFound, Read(host, db => db.Set<AsaasTransfer>().Single().EnumSyncStatus));
            Assert.DoesNotContain(host.Sent, r => r.Method == "POST");
        }

        /// <summary>
        /// When a local row already has an AsaasId, each create job fetches that record and copies
        /// gateway values onto the row instead of posting.
        /// </summary>
        [Fact]
        public async Task ExistingGatewayRecordsAreCopiedBackInsteadOfCreated()
        {
            using var host = Host(out var key);
            var sync = host.Sync;
            // The gateway records are seeded first, and their ids are then put on the local rows.
            var bill = await Id(key, "/bill", new { description = "remote bill", value = 40, dueDate = "2030-01-10", discount = 1.5 });
            var report = await Id(key, "/creditBureauReport", new { cpfCnpj = "52998224725", state = "RJ" });
            var invoice = await Id(key, "/invoices", new { serviceDescription = "remote invoice", pdfUrl = "http://pdf", deductions = 12.5, taxes = new { iss = 2.5 } });
            var dunning = await Id(key, "/paymentDunnings", new { payment = "pay_9", description = "remote dunning", value = 20 });
            var anticipation = await Id(key, "/anticipations", new { payment = "pay_9", value = 70 });
            var subscription = await Id(key, "/subscriptions", new { customer = "cus_9", value = 19.9, fine = new { value = 5 } });
            var payment = (await SeedPayment(key, 80, "PENDING"))["id"].ToString();
            var transfer = await Id(key, "/transfers", new { type = "BANK_ACCOUNT", value = 10, bankAccount = new { ownerName = "Remote", account = "999" } });

            var local = await sync.BillCreate(new AsaasBill { AsaasId = bill, Description = "local" });
            // Gateway value 40 and discount 1.5 are copied onto the local bill.
            Assert.Equal((40m, 1.5m), (local.Value, local.Discount));
            // The gateway's state RJ replaces the local SP.
            Assert.Equal("RJ", (await sync.CreditBureauReportCreate(new AsaasCreditBureauReport { AsaasId = report, State = "SP" })).State);
            var inv = await sync.InvoiceCreate(new AsaasInvoice { AsaasId = invoice, Iss = 5 });
            // Iss comes from the gateway's nested taxes.iss, 2.5, replacing the local 5, and
            // deductions becomes 12.5.
            Assert.Equal(("http://pdf", 12.5m, 2.5m), (inv.PdfUrl, inv.Deductions, inv.Iss));
            Assert.Equal("remote dunning", (await sync.PaymentDunningCreate(new AsaasPaymentDunning { AsaasId = dunning, Description = "local" })).Description);
            Assert.Equal(70m, (await sync.ReceivableAnticipationCreate(new AsaasReceivableAnticipation { AsaasId = anticipation })).Value);
            // Fine is passed as an empty object, and its Value is filled with the gateway's 5.
            var sub = await sync.SubscriptionCreate(new AsaasSubscription { AsaasId = subscription, OrganizationId = Org, Fine = new AsaasFine() });
            Assert.Equal(("cus_9", 19.9m, 5m), (sub.Customer, sub.Value, sub.Fine.Value));
            // The payment keeps its local Value of 1 rather than the gateway's 80.
            Assert.Equal(1m, (await sync.PaymentCreate(new AsaasPayment { AsaasId = payment, Customer = "cus_1", Value = 1 })).Value);
            var tra = await sync.TransferCreate(new AsaasTransfer { AsaasId = transfer, Type = "ASAAS_ACCOUNT", OwnerName = "local" });
            // The gateway's BANK_ACCOUNT type and nested bankAccount fields replace the local type
            // and owner name.
            Assert.Equal(("BANK_ACCOUNT", "Remote", "999"), (tra.Type, tra.OwnerName, tra.Account));

            // None of the eight jobs posted anything.
            Assert.DoesNotContain(host.Sent, r => r.Method == "POST");
            var ids = new[] { bill, report, invoice, dunning, anticipation, subscription, transfer };
            // Each table holds one row, linked to the seeded id; the payment id comes from
            // SeedPayment, so it is checked separately below.
            Assert.Equal(ids, Read(host, db => new[]
            {
                db.Set<AsaasBill>().Single().AsaasId, db.Set<AsaasCreditBureauReport>().Single().AsaasId, db.Set<AsaasInvoice>().Single().AsaasId,
                db.Set<AsaasPaymentDunning>().Single().AsaasId, db.Set<AsaasReceivableAnticipation>().Single().AsaasId,
                db.Set<AsaasSubscription>().Single().AsaasId, db.Set<AsaasTransfer>().Single().AsaasId,
            }));
            Assert.Equal(payment, Read(host, db => db.Set<AsaasPayment>().Single().AsaasId));
            Assert.Equal(EnumSyncStatus.Synced, Read(host, db => db.Set<AsaasSubscription>().Single().EnumSyncStatus));
        }

        /// <summary>
        /// The refresh copies value, balance, type and paymentId from the gateway and points the
        /// row at the local payment whose AsaasId equals paymentId.
        /// </summary>
        [Fact]
        public async Task FinancialTransactionRefreshCopiesTheGatewayRowAndLinksTheLocalPayment()
        {
            using var host = Host(out var key);
            // The local payment that the gateway transaction's paymentId refers to.
            var payment = host.Repo<AsaasPayment>().Insert(new AsaasPayment { AsaasId = "pay_local", Customer = "cus_1", DueDate = DateTime.Today });
            // Ten other transactions are seeded first, so the refresh has to pick the one with
            // this id out of eleven.
            for (var i = 0; i < 10; i++)
            {
                await Id(key, "/financialTransactions", new { value = i });
            }
            var id = await Id(key, "/financialTransactions", new { value = 100, balance = 250, type = "PAYMENT_RECEIVED", paymentId = "pay_local" });
            // The local row holds only the id and UpdatedAt; everything else must come from the
            // gateway.
            var row = host.Repo<AsaasFinancialTransaction>().Insert(new AsaasFinancialTransaction { AsaasId = id, UpdatedAt = DateTime.Now });

            await host.Sync.FinancialTransactionCreate(row);

            var stored = Read(host, db => db.Set<AsaasFinancialTransaction>().Single());
            Assert.Equal((EnumSyncStatus.Synced, EnumSyncCommand.None), (stored.EnumSyncStatus, stored.EnumSyncCommand));
            Assert.Equal((100m, 250m, "PAYMENT_RECEIVED", "pay_local"), (stored.Value, stored.Balance, stored.Type, stored.PaymentId));
            // PaymentZALNOTRAId takes the Id of the local payment row.
            Assert.Equal(payment.Id, stored.PaymentZALNOTRAId);
        }

        /// <summary>
        /// The refresh copies value, installment count, billing type and customer onto the local
        /// row and clears its command.
        /// </summary>
        [Fact]
        public async Task InstallmentRefreshCopiesTheGatewayInstallment()
        {
            using var host = Host(out var key);
            var id = await Id(key, "/installments", new { value = 300, installmentCount = 3, billingType = "BOLETO", customer = "cus_1" });
            var row = host.Repo<AsaasInstallment>().Insert(new AsaasInstallment { AsaasId = id });

            await host.Sync.InstallmentUpdate(row);

            var stored = Read(host, db => db.Set<AsaasInstallment>().Single());
            Assert.Equal((EnumSyncStatus.Synced, EnumSyncCommand.None), (stored.EnumSyncStatus, stored.EnumSyncCommand));
            Assert.Equal((300m, 3, "BOLETO", "cus_1"), (stored.Value, stored.InstallmentCount, stored.BillingType, stored.Customer));
        }

        /// <summary>
        /// The refresh copies customer, event, enabled and schedule offset onto the local row.
        /// </summary>
        [Fact]
        public async Task NotificationRefreshCopiesTheGatewayNotification()
        {
            using var host = Host(out var key);
            // @event is used because event is a C# keyword; the JSON field is still "event".
            var id = await Id(key, "/notifications", new { customer = "cus_1", @event = "PAYMENT_OVERDUE", enabled = true, scheduleOffset = 7 });
            var row = host.Repo<AsaasNotification>().Insert(new AsaasNotification { AsaasId = id });

            await host.Sync.NotificationUpdate(row);

            var stored = Read(host, db => db.Set<AsaasNotification>().Single());
            Assert.Equal((EnumSyncStatus.Synced, EnumSyncCommand.None), (stored.EnumSyncStatus, stored.EnumSyncCommand));
            Assert.Equal(("cus_1", "PAYMENT_OVERDUE", true, 7), (stored.Customer, stored.Event, stored.Enabled, stored.ScheduleOffset));
        }

        /// <summary>
        /// WebhookUpdate acts only on DEFAULT rows and WebhookInvoiceUpdate only on INVOICE rows;
        /// each reads the account's webhook of that kind.
        /// </summary>
        [Fact]
        public async Task WebhookRefreshesCopyTheAccountsWebhookOnlyForTheirOwnType()
        {
            using var host = Host(out var key);
            await _fixture.Seed(key, "/webhook", new { url = "https://hook", email = "h@x.com", enabled = true, apiVersion = 3, authToken = "tok" });
            await _fixture.Seed(key, "/webhook/invoice", new { url = "https://hook/invoice", enabled = true, apiVersion = 3, authToken = "tok-invoice" });
            var repo = host.Repo<AsaasWebhook>();
            var byDefault = repo.Insert(new AsaasWebhook { Type = "DEFAULT" });
            var byInvoice = repo.Insert(new AsaasWebhook { Type = "INVOICE" });

            // Each job is given the other job's row type, so both must return without sending a
            // request or filling Url.
            await host.Sync.WebhookUpdate(byInvoice);
            await host.Sync.WebhookInvoiceUpdate(byDefault);
            Assert.Empty(host.Sent);
            Assert.All(Read(host, db => db.Set<AsaasWebhook>().ToList()), w => Assert.Null(w.Url));

            await host.Sync.WebhookUpdate(byDefault);
            await host.Sync.WebhookInvoiceUpdate(byInvoice);

            // Exactly two GETs, in call order, each signed with Org's key.
            Assert.Equal(new[] { new SentRequest("GET", "/api/v3/webhook", key), new SentRequest("GET", "/api/v3/webhook/invoice", key) }, host.Sent);
            var rows = Read(host, db => db.Set<AsaasWebhook>().OrderBy(x => x.Id).ToList());
            // ApiVersion 3 is copied to both rows.
            Assert.All(rows, w => Assert.Equal((EnumSyncStatus.Synced, 3), (w.EnumSyncStatus, w.ApiVersion)));
            Assert.Equal(("https://hook", "tok", "https://hook/invoice", "tok-invoice"), (rows[0].Url, rows[0].AuthToken, rows[1].Url, rows[1].AuthToken));
        }

        /// <summary>
        /// Each refresh job, when the gateway has no record to read, marks the row NotFound with a
        /// Restore command.
        /// </summary>
        [Fact]
        public async Task RefreshesMarkTheRowNotFoundWhenTheGatewayHasNoRecord()
        {
            using var host = Host(out _);
            var transaction = host.Repo<AsaasFinancialTransaction>().Insert(new AsaasFinancialTransaction { AsaasId = "fin_missing", UpdatedAt = DateTime.Now });
            var installment = host.Repo<AsaasInstallment>().Insert(new AsaasInstallment { AsaasId = "ins_missing" });
            var notification = host.Repo<AsaasNotification>().Insert(new AsaasNotification { AsaasId = "not_missing" });
            // No webhook was seeded under this host's key.
            var webhook = host.Repo<AsaasWebhook>().Insert(new AsaasWebhook { Type = "DEFAULT" });

            await host.Sync.FinancialTransactionCreate(transaction);
            await host.Sync.InstallmentUpdate(installment);
            await host.Sync.NotificationUpdate(notification);
            await host.Sync.WebhookUpdate(webhook);

            var rows = Read(host, db => new BaseEntityAsaas[]
            {
                db.Set<AsaasFinancialTransaction>().Single(), db.Set<AsaasInstallment>().Single(), db.Set<AsaasNotification>().Single(), db.Set<AsaasWebhook>().Single(),
            });
            Assert.All(rows, r => Assert.Equal((EnumSyncStatus.NotFound, EnumSyncCommand.Restore), (r.EnumSyncStatus, r.EnumSyncCommand)));
        }

        /// <summary>
        /// Every delete job removes its local row and sends nothing to the gateway.
        /// </summary>
        [Fact]
        public async Task DeletesRemoveTheLocalRowsWithoutCallingTheGateway()
        {
            // A host with no organization and no key, since deletes use neither.
            using var host = new TestHost();
            var sync = host.Sync;

            // The key "k" is never used for a request.
            await sync.AccountDelete(host.AddAccount(1, "k"));
            await sync.BillDelete(host.Repo<AsaasBill>().Insert(new AsaasBill()));
            await sync.CreditBureauReportDelete(host.Repo<AsaasCreditBureauReport>().Insert(new AsaasCreditBureauReport()));
            await sync.CustomerDelete(host.Repo<AsaasCustomer>().Insert(new AsaasCustomer()));
            await sync.CustomerFiscalInfoDelete(host.Repo<AsaasCustomerFiscalInfo>().Insert(new AsaasCustomerFiscalInfo()));
            await sync.InvoiceDelete(host.Repo<AsaasInvoice>().Insert(new AsaasInvoice()));
            await sync.PaymentDelete(host.Repo<AsaasPayment>().Insert(new AsaasPayment()));
            await sync.PaymentDunningDelete(host.Repo<AsaasPaymentDunning>().Insert(new AsaasPaymentDunning()));
            await sync.ReceivableAnticipationDelete(host.Repo<AsaasReceivableAnticipation>().Insert(new AsaasReceivableAnticipation()));
            await sync.SubscriptionDelete(host.Repo<AsaasSubscription>().Insert(new AsaasSubscription()));
            await sync.TransferDelete(host.Repo<AsaasTransfer>().Insert(new AsaasTransfer()));

            // No request was sent, and all eleven tables are empty.
            Assert.Empty(host.Sent);
            Assert.Equal(0, Read(host, db => db.Set<AsaasAccount>().Count() + db.Set<AsaasBill>().Count() + db.Set<AsaasCreditBureauReport>().Count()
                + db.Set<AsaasCustomer>().Count() + db.Set<AsaasCustomerFiscalInfo>().Count() + db.Set<AsaasInvoice>().Count() + db.Set<AsaasPayment>().Count()
                + db.Set<AsaasPaymentDunning>().Count() + db.Set<AsaasReceivableAnticipation>().Count() + db.Set<AsaasSubscription>().Count() + db.Set<AsaasTransfer>().Count()));
        }

        /// <summary>
        /// A host signed in as organization Org, whose account row holds a fresh key.
        /// </summary>
        private static TestHost Host(out string key)
        {
            // A new key per call keeps each test's seeded gateway records under its own key.
            key = TestHost.NewKey();
            var host = new TestHost(organizationId: Org);
            // The account row for Org holds the key, and the sync calls in these tests sign their
            // requests with it.
            host.AddAccount(Org, key);
            return host;
        }

        /// <summary>
        /// Reads through a scope of its own, so only what was saved is seen.
        /// </summary>
        private static T Read<T>(TestHost host, Func<AsaasDbContext, T> query)
        {
            // The scope is disposed on return, so the query has to produce its result, with
            // Single, ToList or Count, before leaving; returning an unmaterialised query would run
            // against a disposed context.
            using var scope = host.Get<IServiceScopeFactory>().CreateScope();
            return query(scope.ServiceProvider.GetRequiredService<AsaasDbContext>());
        }

        /// <summary>
        /// Returns the row it checked, so a test can assert and read AsaasId in one expression.
        /// </summary>
        private static T AssertSynced<T>(T row) where T : BaseEntityAsaas
        {
            Assert.NotNull(row.AsaasId);
            Assert.Equal((EnumSyncStatus.Synced, EnumSyncCommand.None), (row.EnumSyncStatus, row.EnumSyncCommand));
            return row;
        }

        private Task<JsonNode> SeedPayment(string key, decimal value, string status)
        {
            // Every seeded payment is PIX for cus_1 due 2030-01-10; only value and status vary,
            // which is what UpdateBalance reads.
            return _fixture.Seed(key, "/payments", new { customer = "cus_1", billingType = "PIX", value, dueDate = "2030-01-10", status });
        }

        private async Task<string> Id(string key, string path, object body)
        {
            // Seeds a record and returns the "id" field of the reply as a string; a reply without
            // "id" makes ToString throw a NullReferenceException.
            return (await _fixture.Seed(key, path, body))["id"].ToString();
        }

        private async Task<JsonNode> Gateway(string key, string path)
        {
            // A plain HttpClient, separate from the service, so tests can read gateway JSON by
            // field name, such as walletId, for the given key.
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Add("access_token", key);
            // The path is joined after the fixture's URL and "/api/v3", so callers pass paths like
            // "/bill/" plus an id.
            return JsonNode.Parse(await http.GetStringAsync(_fixture.Url + "/api/v3" + path));
        }
    }
}
