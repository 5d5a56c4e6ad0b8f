/*
 * Runs each area of the Asaas client end to end. Every test makes a host for organization 1 with
 * one organization-wide account, drives that area's calls in order, reads the gateway's state back
 * with later calls, and checks the method and URL of chosen calls through host.Last. Later steps
 * use ids returned by earlier ones, so the order inside a test matters. GatewayFixture is shared
 * by the "gateway" collection; its Seed writes records straight into the gateway under an account
 * key, for data that no service call here creates, such as financial transactions, notifications,
 * or dunning history.
 */
using CYBEREL.DomainService.Payments.Asaas;

namespace Payments.Asaas.Tests
{
    /// <summary>
    /// One test per job of the gateway client, through the library's registration, against the
    /// stand-in: each walks one area's calls, reads back what the gateway holds and checks the
    /// addresses the calls go to.
    /// </summary>
    [Collection("gateway")]
    public class AsaasServiceTests
    {
        /// <summary>
        /// Used only to Seed records under the key NewHost hands back.
        /// </summary>
        private readonly GatewayFixture _fixture;

        public AsaasServiceTests(GatewayFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// The host's claims carry organization 1, and its only account is organization-wide.
        /// Requests that set no OrganizationId therefore go out on this key, which the out
        /// parameter exposes for key checks and seeding.
        /// </summary>
        private static TestHost NewHost(out string key)
        {
            var host = new TestHost(organizationId: 1);
            key = TestHost.NewKey();
            host.AddAccount(1, key);
            return host;
        }

        /// <summary>
        /// Compares method and URL as one tuple, so a failure shows both together; the URL includes
        /// any query string.
        /// </summary>
        private static void AssertLast(TestHost host, string method, string url)
        {
            Assert.Equal((method, url), (host.Last.Method, host.Last.Url));
        }

        [Fact]
        public async Task AccountsCreateASubaccountListItsWalletRedefineItsKeyAndKeepTheCheckoutConfig()
        {
            using var host = NewHost(out var key);

            // The subaccount's returned ApiKey is registered as organization 2, so the calls made
            // with sub go out on the subaccount itself.
            var created = await host.Service.AccountCreate(new AccountCreateRequest { Name = "Branch", Email = "b@x.com", CpfCnpj = "11144477735" });
            host.AddAccount(2, created.ApiKey);
            var sub = new BaseAsaasRequest { OrganizationId = 2 };
            var mine = await host.Service.MyAccountGet(sub);
            var wallets = await host.Service.AccountWallet(sub);
            // Redefining returns a new key for the same account Id, and the account list shows the
            // new key, not the one from creation.
            var redefined = await host.Service.AccountRedefineApiKey(new RedefineApiKeyRequest { Id = created.Id });
            var list = await host.Service.AccountGetList();
            await host.Service.MyAccountPaymentCheckoutConfigPost(new PaymentCheckoutConfigUpdateRequest { FontColor = "#123456", Enabled = true });
            var checkout = await host.Service.MyAccountPaymentCheckoutConfigGet();

            Assert.StartsWith("acc_", created.Id);
            Assert.Equal(("Branch", "11144477735"), (mine.Name, mine.CpfCnpj));
            Assert.Equal(created.WalletId, Assert.Single(wallets.Data).Id);
            Assert.Equal(created.Id, redefined.Id);
            Assert.NotEqual(created.ApiKey, redefined.ApiKey);
            Assert.Equal(redefined.ApiKey, Assert.Single(list.Data).ApiKey);
            Assert.Equal(("#123456", true), (checkout.FontColor, checkout.Enabled));
            // The final checkout read sets no organization, so it goes out on organization 1's key
            // rather than the subaccount's.
            Assert.Equal(key, host.Last.Key);
        }

        [Fact]
        public async Task BillsAreCreatedSimulatedReadListedAndCancelled()
        {
            using var host = NewHost(out _);

            // The bill starts PENDING and is later cancelled by Id, with the same Id coming back.
            var bill = await host.Service.BillCreate(new BillCreateRequest { IdentificationField = "8369000000", Description = "Energy", Value = 120.5m, DueDate = "2030-01-10" });
            var simulated = await host.Service.BillSimulate(new BillSimulateRequest { IdentificationField = "23793.38128 60000.000003 00000.000401 1 84340000015075" });
            var read = await host.Service.BillGetById(bill.Id);
            var list = await host.Service.BillGet(0, 10);
            // BillGet's two numbers become offset then limit in the query.
            AssertLast(host, "GET", "/api/v3/bill?offset=0&limit=10");
            var cancelled = await host.Service.BillCancel(bill.Id);

            Assert.Equal("PENDING", bill.Status);
            // The simulation value is whatever the gateway derives from the identification field;
            // the test only pins it to 150.75.
            Assert.Equal(150.75m, simulated.Value);
            Assert.Equal(("Energy", 120.5m), (read.Description, read.Value));
            Assert.Equal(bill.Id, Assert.Single(list.Data).Id);
            Assert.Equal((bill.Id, "CANCELLED"), (cancelled.Id, cancelled.Status));
        }

        [Fact]
        public async Task CreditBureauReportsAreRequestedReadAndListed()
        {
            using var host = NewHost(out _);

            var report = await host.Service.CreditBureauReportCreate(new CreditBureauReportRequest { CpfCnpj = "11144477735", State = "SP" });
            var read = await host.Service.CreditBureauReportGetById(report.Id);
            var list = await host.Service.CreditBureauReportGetList(new CreditBureauReportListRequest { Limit = 10 });

            Assert.Equal((report.Id, "11144477735", "SP"), (read.Id, read.CpfCnpj, read.State));
            Assert.Equal(report.Id, Assert.Single(list.Data).Id);
            // An EndDate long before this run excludes the report just created, so the empty list
            // shows EndDate reaches the gateway as a filter.
            Assert.Empty((await host.Service.CreditBureauReportGetList(new CreditBureauReportListRequest { EndDate = "2000-01-01", Limit = 10 })).Data);
        }

        [Fact]
        public async Task ACustomerIsCreatedReadListedUpdatedDeletedAndRestored()
        {
            using var host = NewHost(out _);

            var created = await host.Service.CustomerCreate(new CustomerCreateRequest { Name = "Ana", CpfCnpj = "52998224725" });
            var read = await host.Service.CustomerGet(created.Id);
            var list = await host.Service.CustomerGetList(new CustomerGetListRequest { CpfCnpj = "52998224725" });
            var updated = await host.Service.CustomerUpdate(created.Id, new CustomerUpdateRequest { Name = "Ana Lima" });
            // Deletion is soft: the next CustomerGet still finds the customer under its updated
            // name, only flagged Deleted.
            var deleted = await host.Service.CustomerDelete(created.Id, new BaseAsaasRequest());
            var afterDelete = await host.Service.CustomerGet(created.Id);
            // Restore POSTs to the customer's restore path and clears the flag, and the last read
            // shows the cleared flag persists.
            var restored = await host.Service.CustomerRestore(created.Id, new BaseAsaasRequest());
            AssertLast(host, "POST", $"/api/v3/customers/{created.Id}/restore");

            Assert.Equal(("Ana", false), (read.Name, read.Deleted));
            Assert.Equal(("Ana", "52998224725"), (Assert.Single(list.Data).Name, list.Data[0].CpfCnpj));
            Assert.Equal("Ana Lima", updated.Name);
            Assert.Equal((created.Id, true), (deleted.Id, deleted.Deleted));
            Assert.Equal(("Ana Lima", true), (afterDelete.Name, afterDelete.Deleted));
            Assert.False(restored.Deleted);
            Assert.False((await host.Service.CustomerGet(created.Id)).Deleted);
        }

        [Fact]
        public async Task FiscalInfoIsStoredReadAndItsMunicipalOptionsReached()
        {
            using var host = NewHost(out _);

            // The fiscal info has no Id, so creating it and reading it back both act on the
            // account's single record.
            var created = await host.Service.CustomerFiscalInfoCreate(new CustomerFiscalInfoCreateRequest { Email = "nf@x.com", MunicipalInscription = "12345", SimplesNacional = true });
            var read = await host.Service.CustomerFiscalInfoGet();
            var options = await host.Service.CustomerFiscalInfoMunicipalOptionsGet();

            Assert.Equal("nf@x.com", created.Email);
            Assert.Equal(("nf@x.com", "12345", true), (read.Email, read.MunicipalInscription, read.SimplesNacional));
            Assert.NotNull(options);
            AssertLast(host, "GET", "/api/v3/customerFiscalInfo/municipalOptions");
        }

        [Fact]
        public async Task FinancialTransactionsAreListed()
        {
            using var host = NewHost(out var key);
            // Two transactions are seeded, dated 2024-03-01 and 2024-01-15.
            await _fixture.Seed(key, "/financialTransactions", new { value = 42.5, balance = 100, type = "PAYMENT_RECEIVED", paymentId = "pay_ft", date = "2024-03-01" });
            await _fixture.Seed(key, "/financialTransactions", new { value = 10, balance = 57.5, type = "TRANSFER", date = "2024-01-15" });

            // A StartDate of 2024-02-01 keeps only the March row, whose date string comes back as
            // a DateTime at midnight.
            var list = await host.Service.FinancialTransactionGet(new FinancialTransactionRequest { StartDate = "2024-02-01" });

            var row = Assert.Single(list.Data);
            Assert.Equal((42.5m, "PAYMENT_RECEIVED", "pay_ft"), (row.Value, row.Type, row.PaymentId));
            Assert.Equal(new DateTime(2024, 3, 1), row.Date);
        }

        [Fact]
        public async Task AnInstallmentIsChargedReadListedRefundedAndRemoved()
        {
            using var host = NewHost(out _);

            // Three installments of 150.75 become three separate charges for the customer. The
            // returned charge carries the Id of the installment it belongs to.
            var charge = await host.Service.PaymentInstallmentCreate(new PaymentInstallmentRequest { Customer = "cus_i", BillingType = "BOLETO", DueDate = new DateTime(2030, 1, 10), InstallmentCount = 3, InstallmentValue = 150.75m });
            var id = charge.Installment;
            var charges = await host.Service.PaymentSingleGetList(new PaymentListRequest { Customer = "cus_i" });
            var read = await host.Service.InstallmentGet(id);
            var list = await host.Service.InstallmentGetList(new InstallmentListRequest { Limit = 10 });
            var refunded = await host.Service.InstallmentReverse(id);
            AssertLast(host, "POST", $"/api/v3/installments/{id}/refund");
            var removed = await host.Service.InstallmentRemove(id, new BaseAsaasRequest());

            // The first charge listed is the one the create call returned, and all three carry the
            // per-installment value.
            Assert.Equal(charge.Id, charges.Data[0].Id);
            Assert.Equal(new[] { 150.75m, 150.75m, 150.75m }, charges.Data.Select(c => c.Value));
            // The installment itself holds the total: 3 × 150.75 = 452.25.
            Assert.Equal((452.25m, 3, "cus_i"), (read.Value, read.InstallmentCount, read.Customer));
            Assert.Equal(id, Assert.Single(list.Data).Id);
            Assert.Equal((id, "REFUNDED"), (refunded.Id, refunded.Status));
            Assert.True(removed.Deleted);
            // Removal is soft, so the installment can still be read with Deleted set.
            Assert.True((await host.Service.InstallmentGet(id)).Deleted);
        }

        [Fact]
        public async Task AnInvoiceIsScheduledUpdatedReadListedEmittedAndCancelled()
        {
            using var host = NewHost(out var key);
            // The seeded municipal service is found later by the lowercase term "consultoria".
            await _fixture.Seed(key, "/municipalServices", new { description = "Consultoria em TI" });

            // Creation uses PascalCase request properties, while the update and list requests
            // below use lower-case ones.
            var invoice = await host.Service.InvoiceCreate(new InvoiceSheduleRequest { Payment = "pay_inv", ServiceDescription = "Consulting", Value = 100, Deductions = 12.5m, EffectiveDate = "2030-01-10", Taxes = new InvoiceSheduleTaxesRequest { Iss = 2.5m } });
            var updated = await host.Service.InvoiceUpdate(invoice.Id, new InvoiceUpdateRootRequest { serviceDescription = "Audit", value = 150, deductions = 12.5m, effectiveDate = "2030-02-10" });
            AssertLast(host, "PUT", $"/api/v3/invoices/{invoice.Id}");
            var read = await host.Service.InvoiceGetById(invoice.Id);
            var list = await host.Service.InvoiceGetList(new InvoiceListRequest { payment = "pay_inv", limit = 10 });
            Assert.StartsWith("/api/v3/invoices?", host.Last.Url);
            var emitted = await host.Service.InvoiceEmit(invoice.Id);
            AssertLast(host, "POST", $"/api/v3/invoices/{invoice.Id}/authorize");
            var cancelled = await host.Service.InvoiceCancel(invoice.Id);
            AssertLast(host, "POST", $"/api/v3/invoices/{invoice.Id}/cancel");
            var services = await host.Service.InvoiceMunicipalGetList("consultoria");

            Assert.Equal("PENDING", invoice.Status);
            Assert.Equal(("Audit", 150m), (updated.ServiceDescription, updated.Value));
            Assert.Equal(("Audit", 150m, "2030-02-10"), (read.ServiceDescription, read.Value, read.EffectiveDate));
            Assert.Equal(invoice.Id, Assert.Single(list.Data).Id);
            Assert.Equal((invoice.Id, "AUTHORIZED"), (emitted.Id, emitted.Status));
            // The 12.5 deduction survives create, read, list and emit, and the ISS tax set at
            // creation is read back.
            Assert.Equal((12.5m, 12.5m, 12.5m, 12.5m, 2.5m), (invoice.Deductions, read.Deductions, list.Data[0].Deductions, emitted.Deductions, read.Taxes.Iss));
            Assert.Equal("CANCELLED", cancelled.Status);
            Assert.Equal("Consultoria em TI", Assert.Single(services.Data).Description);
        }

        [Fact]
        public async Task NotificationsAreListedAndOneIsReadByItsId()
        {
            using var host = NewHost(out var key);
            // Seed returns the stored object, whose "id" is read for the lookup; @event is needed
            // because event is a C# keyword.
            var id = (await _fixture.Seed(key, "/notifications", new { customer = "cus_n", @event = "PAYMENT_RECEIVED", enabled = true, scheduleOffset = 1 }))["id"].ToString();

            var listed = await host.Service.NotificationReceivedGet();
            var read = await host.Service.NotificationGetById(id);
            AssertLast(host, "GET", $"/api/v3/notifications/{id}");

            Assert.Equal("list", listed.Object);
            Assert.Equal((id, "cus_n", "PAYMENT_RECEIVED", true, 1), (read.Id, read.Customer, read.Event, read.Enabled, read.ScheduleOffset));
        }

        [Fact]
        public async Task AChargeGoesThroughItsWholeLife()
        {
            using var host = NewHost(out _);
            var charge = new PaymentCreateRequest { Customer = "cus_p", BillingType = "PIX", Value = 50, DueDate = new DateTime(2030, 1, 10) };

            var created = await host.Service.PaymentCreate(charge);
            var read = await host.Service.PaymentSingleChargeGet(created.Id, new BaseAsaasRequest());
            var list = await host.Service.PaymentSingleGetList(new PaymentListRequest { Customer = "cus_p" });
            // The same request object is reused with only Value changed, so the update sends every
            // field again, now with 80.
            charge.Value = 80;
            var updated = await host.Service.PaymentUpdate(created.Id, charge);
            // Receiving in cash sets RECEIVED_IN_CASH, and undoing it returns the charge to
            // PENDING.
            var inCash = await host.Service.PaymentReceiveInCashConfirm(created.Id, new PaymentReceiveInCashRequest { PaymentDate = new DateTime(2030, 1, 5), Value = 80 });
            var undone = await host.Service.PaymentUndoReceivedInCash(created.Id);
            // Both the PIX payload and the identification field are checked only by their prefix,
            // which the gateway builds from the charge Id.
            var pix = await host.Service.PaymentPixQrCodeGet(created.Id);
            var field = await host.Service.PaymentIdentificationFieldGet(created.Id);
            var refunded = await host.Service.PaymentReverse(created.Id, new PaymentReverseRequest { Value = 80 });
            AssertLast(host, "POST", $"/api/v3/payments/{created.Id}/refund");
            // Removal is soft, so the next read still returns the charge, flagged Deleted.
            var removed = await host.Service.PaymentRemove(created.Id, new BaseAsaasRequest());
            var afterRemove = await host.Service.PaymentSingleChargeGet(created.Id, new BaseAsaasRequest());
            // PaymentRestaure takes a PaymentRestaureResponse as its request. The read at the end
            // confirms the Deleted flag is cleared.
            await host.Service.PaymentRestaure(created.Id, new PaymentRestaureResponse());
            AssertLast(host, "POST", $"/api/v3/payments/{created.Id}/restore");

            Assert.Equal("PENDING", created.Status);
            Assert.Equal((50m, "PENDING"), (read.Value, read.Status));
            Assert.Equal(created.Id, Assert.Single(list.Data).Id);
            Assert.Equal(80m, updated.Value);
            Assert.Equal("RECEIVED_IN_CASH", inCash.Status);
            Assert.Equal("PENDING", undone.Status);
            Assert.StartsWith("PIX-" + created.Id, pix.Payload);
            Assert.StartsWith(created.Id, field.IdentificationField);
            Assert.Equal("REFUNDED", refunded.Status);
            Assert.True(removed.Deleted);
            Assert.True(afterRemove.Deleted);
            Assert.False((await host.Service.PaymentSingleChargeGet(created.Id, new BaseAsaasRequest())).Deleted);
        }

        [Fact]
        public async Task ADunningIsCreatedReadListedFollowedAndCancelled()
        {
            using var host = NewHost(out var key);
            // Two charges exist for the customer, a 89.90 BOLETO and a 20 PIX, but only one of
            // them is listed as available for dunning.
            var payment = await host.Service.PaymentCreate(new PaymentCreateRequest { Customer = "cus_d", BillingType = "BOLETO", Value = 89.90m, DueDate = new DateTime(2030, 1, 10) });
            await host.Service.PaymentCreate(new PaymentCreateRequest { Customer = "cus_d", BillingType = "PIX", Value = 20, DueDate = new DateTime(2030, 1, 10) });

            var available = await host.Service.RecoveriesAvailableTypeListGet(0, 10);
            AssertLast(host, "GET", "/api/v3/paymentDunnings/paymentsAvailableForDunning?offset=0&limit=10");
            var simulated = await host.Service.RecoverieSimulate(payment.Id);
            var dunning = await host.Service.RecoverieCreate(new RecoveriesRequest { Payment = payment.Id, Type = "CREDIT_BUREAU", Description = "Overdue" });
            // History and partial payments are seeded against the new dunning, which gives each of
            // the two lists below a TotalCount of 1.
            await _fixture.Seed(key, "/history", new { paymentDunning = dunning.Id, status = "PENDING" });
            await _fixture.Seed(key, "/partialPayments", new { paymentDunning = dunning.Id, value = 10 });
            var read = await host.Service.RecoverieGetById(dunning.Id);
            var list = await host.Service.RecoverieGetList(new RecoveriesGetListRequest { Payment = payment.Id, Limit = 10 });
            var history = await host.Service.RecoveriesGetListHistory(dunning.Id, 0, 10);
            AssertLast(host, "GET", $"/api/v3/paymentDunnings/{dunning.Id}/history?offset=0&limit=10");
            var partial = await host.Service.RecoveriesAvailableListGet(dunning.Id, 0, 10);
            AssertLast(host, "GET", $"/api/v3/paymentDunnings/{dunning.Id}/partialPayments?offset=0&limit=10");
            // Resending documents leaves the dunning PENDING, while cancelling moves it to
            // CANCELLED.
            var docs = await host.Service.RecoveriesResendDocsCreate(dunning.Id);
            AssertLast(host, "POST", $"/api/v3/paymentDunnings/{dunning.Id}/documents");
            var cancelled = await host.Service.RecoveriesCancelCreate(dunning.Id);
            AssertLast(host, "POST", $"/api/v3/paymentDunnings/{dunning.Id}/cancel");

            Assert.Equal(1, available.TotalCount);
            Assert.Equal(89.90m, simulated.Value);
            Assert.Equal("PENDING", dunning.Status);
            Assert.Equal((payment.Id, "CREDIT_BUREAU", "Overdue"), (read.Payment, read.Type, read.Description));
            Assert.Equal(dunning.Id, Assert.Single(list.Data).Id);
            Assert.Equal((1, 1), (history.TotalCount, partial.TotalCount));
            Assert.Equal((dunning.Id, "PENDING"), (docs.Id, docs.Status));
            Assert.Equal((dunning.Id, "CANCELLED"), (cancelled.Id, cancelled.Status));
        }

        [Fact]
        public async Task AnAnticipationIsSimulatedRequestedReadAndListed()
        {
            using var host = NewHost(out _);
            var payment = await host.Service.PaymentCreate(new PaymentCreateRequest { Customer = "cus_a", BillingType = "BOLETO", Value = 89.90m, DueDate = new DateTime(2030, 1, 10) });

            // The simulation answers with the charge's full 89.90, and the created anticipation
            // starts PENDING.
            var simulated = await host.Service.ReceivableAnticipationSimulate(new ReceivableAnticipationSimulateRequest { Payment = payment.Id });
            var created = await host.Service.ReceivableAnticipationCreate(new ReceivableAnticipationRequest { Payment = payment.Id, AgreementSignature = "Ana" });
            var read = await host.Service.ReceivableAnticipationGet(created.Id);
            var list = await host.Service.ReceivableAnticipationGetList(new ReceivableAnticipationListRequest { Payment = payment.Id, Limit = 10 });

            Assert.Equal(89.90m, simulated.Value);
            Assert.Equal("PENDING", created.Status);
            Assert.Equal((created.Id, payment.Id), (read.Id, read.Payment));
            Assert.Equal(created.Id, Assert.Single(list.Data).Id);
        }

        [Fact]
        public async Task ASubscriptionIsCreatedReadListedWithItsChargesUpdatedAndDeleted()
        {
            using var host = NewHost(out var key);

            var created = await host.Service.SubscriptionCreate(new SubscriptionCreateRequest { Customer = "cus_s", BillingType = "BOLETO", NextDueDate = "2030-01-10", Value = 30, Cycle = "MONTHLY" });
            // A charge and an invoice are seeded under the new subscription, so the two
            // per-subscription lists below each have exactly one entry.
            await _fixture.Seed(key, "/payments", new { customer = "cus_s", billingType = "BOLETO", value = 30, dueDate = "2030-01-10", subscription = created.Id });
            var invoice = await _fixture.Seed(key, "/invoices", new { subscription = created.Id, value = 30 });
            // The cycle is given as EnumSubscriptionCycle.MONTHLY here, and the later read shows
            // it arrives as the string MONTHLY.
            var card = await host.Service.SubscriptionCreditCardCreate(new SubscriptionCreditCardRequest { Customer = "cus_card", BillingType = "CREDIT_CARD", NextDueDate = "2030-01-10", Value = 30, EnumSubscriptionCycle = EnumSubscriptionCycle.MONTHLY });
            var read = await host.Service.SubscriptionGet(created.Id, new BaseAsaasRequest());
            var list = await host.Service.SubscriptionGetList(new SubscriptionListRequest { Customer = "cus_s" });
            var charges = await host.Service.SubscriptionPaymentGetList(created.Id, new BaseAsaasRequest());
            // Given the subscription Id, SubscriptionPaymentGetById returns the seeded invoice,
            // not the charge.
            var invoices = await host.Service.SubscriptionPaymentGetById(new SubscriptionPaymentGetRequest { Id = created.Id, Limit = 10 });
            var updated = await host.Service.SubscriptionUpdate(created.Id, new SubscriptionUpdateRequest { value = 45, cycle = "YEARLY" });
            var afterUpdate = await host.Service.SubscriptionGet(created.Id, new BaseAsaasRequest());
            var deleted = await host.Service.SubscriptionDelete(created.Id, new BaseAsaasRequest());

            Assert.Equal(("cus_s", "PENDING"), (created.Customer, created.Status));
            Assert.Equal((30m, "MONTHLY", "2030-01-10"), (read.Value, read.Cycle, read.NextDueDate));
            Assert.Equal(created.Id, Assert.Single(list.Data).Id);
            Assert.Equal(30m, Assert.Single(charges.Data).Value);
            Assert.Equal(invoice["id"].ToString(), Assert.Single(invoices.Data).Id);
            Assert.Equal("MONTHLY", (await host.Service.SubscriptionGet(card.Id, new BaseAsaasRequest())).Cycle);
            Assert.Equal(45m, updated.Value);
            Assert.Equal((45m, "YEARLY"), (afterUpdate.Value, afterUpdate.Cycle));
            Assert.Equal((created.Id, true), (deleted.Id, deleted.Deleted));
            // After the delete, listing by the same customer returns nothing.
            Assert.Empty((await host.Service.SubscriptionGetList(new SubscriptionListRequest { Customer = "cus_s" })).Data);
        }

        [Fact]
        public async Task ASubscriptionsInvoiceSettingsAreCreatedReadUpdatedAndRemoved()
        {
            using var host = NewHost(out _);
            var subscription = await host.Service.SubscriptionCreate(new SubscriptionCreateRequest { Customer = "cus_c", BillingType = "PIX", NextDueDate = "2030-01-10", Value = 20, Cycle = "MONTHLY" });
            var settingsUrl = $"/api/v3/subscriptions/{subscription.Id}/invoiceSettings";

            // daysBeforeDueDate and receivedOnly are sent as strings but come back as the number 5
            // and the boolean true. The period string is read back as
            // EnumEffectiveDatePeriod.ON_NEXT_MONTH.
            var created = await host.Service.SubscriptionConfigurationCreate(subscription.Id, new SubscriptionConfigurationCreateRequest { municipalServiceId = "ms_1", municipalServiceCode = "1.01", observations = "Monthly", deductions = 2.5m, daysBeforeDueDate = "5", receivedOnly = "true", effectiveDatePeriod = "ON_NEXT_MONTH" });
            AssertLast(host, "POST", settingsUrl);
            var read = await host.Service.SubscriptionConfigurationGet(subscription.Id, new BaseAsaasRequest());
            // The update POSTs to the same invoiceSettings path as creation. It overwrites the
            // observations, as the read after it shows.
            await host.Service.SubscriptionConfigurationUpdate(subscription.Id, new SubscriptionConfigurationCreateRequest { municipalServiceCode = "1.01", observations = "Changed" });
            AssertLast(host, "POST", settingsUrl);
            var afterUpdate = await host.Service.SubscriptionConfigurationGet(subscription.Id, new BaseAsaasRequest());
            var removed = await host.Service.SubscriptionConfigurationRemove(subscription.Id, new BaseAsaasRequest());
            AssertLast(host, "DELETE", settingsUrl);

            Assert.Equal(("1.01", "Monthly"), (created.municipalServiceCode, created.observations));
            Assert.Equal(("ms_1", 5, true), (created.municipalServiceId, created.daysBeforeDueDate, created.receivedOnly));
            Assert.Equal(("Monthly", 2.5m, EnumEffectiveDatePeriod.ON_NEXT_MONTH), (read.observations, read.deductions, read.EnumEffectiveDatePeriod));
            Assert.Equal("Changed", afterUpdate.observations);
            Assert.True(removed.deleted);
            // After removal the settings read as null, the not-found answer.
            Assert.Null(await host.Service.SubscriptionConfigurationGet(subscription.Id, new BaseAsaasRequest()));
        }

        [Fact]
        public async Task TransfersDrawOnTheBalanceAndAreReadAndListed()
        {
            using var host = NewHost(out var key);
            // The seeded RECEIVED payment of 100 is the whole starting balance.
            await _fixture.Seed(key, "/payments", new { customer = "cus_t", billingType = "PIX", value = 100, dueDate = "2030-01-10", status = "RECEIVED" });

            var before = await host.Service.GetCurrentBalance(new BaseAsaasRequest());
            var bank = await host.Service.TransferBank(new TransferRequest { Value = 30, BankAccount = new BankAccount { OwnerName = "Ana", Agency = "0001", Account = "1234", Bank = new BankRequest { Code = "001" } } });
            var wallet = await host.Service.TransferAccountAsaas(new TransferAsaasRequest { Value = 20, WalletId = "wal_1" });
            // The two transfers draw on the balance: 100 − 30 − 20 = 50.
            var after = await host.Service.GetCurrentBalance(new BaseAsaasRequest());
            var read = await host.Service.TransferSingleGet(bank.Id);
            AssertLast(host, "GET", $"/api/v3/transfers/{bank.Id}");
            var list = await host.Service.TransferGetList(new TransferListRequest { Limit = 10 });

            Assert.Equal((100m, 50m), (before.TotalBalance, after.TotalBalance));
            Assert.Equal((bank.Id, 30m, "Ana"), (read.Id, read.Value, read.BankAccount.OwnerName));
            // Transfers are listed in the order they were made, bank transfer first.
            Assert.Equal(new[] { bank.Id, wallet.Id }, list.Data.Select(t => t.Id));
        }

        [Fact]
        public async Task TheThreeWebhooksAreKeptApart()
        {
            using var host = NewHost(out _);

            // The charge, invoice and transfer webhooks are written with different URLs, and each
            // read below returns only its own.
            var charges = await host.Service.WebhookUpdate(new WebhookUpdateRequest { url = "https://a.test/charges", email = "w@x.com", enabled = true, apiVersion = 3 });
            await host.Service.WebhookInvoiceUpdate(new WebhookUpdateRequest { url = "https://a.test/invoices", enabled = true });
            await host.Service.WebhookTransferUpdate(new WebhookUpdateRequest { url = "https://a.test/transfers", enabled = true });
            var read = await host.Service.WebHookGet(new BaseAsaasRequest());
            var transfers = await host.Service.WebHookTransferGet(new BaseAsaasRequest());
            var invoices = await host.Service.WebHookInvoiceGet(new BaseAsaasRequest());
            await host.Service.WebhookCreate(new WebhookUpdateRequest { url = "https://a.test/notes", enabled = false });
            // The overload taking a string returns the webhook written by WebhookCreate, not the
            // invoice webhook set above.
            var created = await host.Service.WebHookInvoiceGet("ignored");

            Assert.Equal(("https://a.test/charges", true), (charges.Url, charges.Enabled));
            Assert.Equal(("https://a.test/charges", "w@x.com", 3), (read.Url, read.Email, read.ApiVersion));
            Assert.Equal("https://a.test/transfers", transfers.Url);
            Assert.Equal("https://a.test/invoices", invoices.Url);
            Assert.Equal(("https://a.test/notes", false), (created.Url, created.Enabled));
        }
    }
}
