/*
 * Keeps local payment-gateway records in step with the gateway, using the injected AsaasService
 * for remote calls and one repository per entity type for local rows. Most create methods first
 * save the entity as WaitingToSync with the Insert command. They then look it up remotely and
 * create it there only when the lookup returns nothing; otherwise they copy the remote values into
 * the local row. Finally they save it as Synced with no command. The update methods only pull:
 * they save the row as Syncing with Restore, fetch it, and end either as NotFound or as Synced
 * with the remote values. Delete methods touch only the local repository, and the UpdateBalance
 * overloads copy the gateway's total balance into an account row.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CYBEREL.DomainModel.Core;
using CYBEREL.Data.Core;
using CYBEREL.DomainService.Payments.Asaas.DomainModel;
using Newtonsoft.Json;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Holds no state beyond its constructor-injected dependencies, so each method works from its
    /// argument and from the rows it reads through the repositories.
    /// </summary>
    public class AsaasSyncService
    {
        /// <summary>
        /// Gateway client that every remote lookup, create and balance read in this class goes
        /// through; the repositories below hold the local copies.
        /// </summary>
        private readonly AsaasService _asaasService;
        /// <summary>
        /// One repository per entity type. Each method writes only to the repository of its own
        /// entity; FinancialTransactionCreate also reads payments, and TransferCreate also reads
        /// accounts to find the transfer's owner.
        /// </summary>
        private readonly IRepository<AsaasAccount> _asaasAccount;
        private readonly IRepository<AsaasBill> _asaasBill;
        private readonly IRepository<AsaasCreditBureauReport> _asaasCreditBureauReport;
        private readonly IRepository<AsaasCustomer> _asaasCustomer;
        private readonly IRepository<AsaasCustomerFiscalInfo> _asaasCustomerFiscalInfo;
        private readonly IRepository<AsaasFinancialTransaction> _asaasFinancialTransaction;
        private readonly IRepository<AsaasInstallment> _asaasInstallment;
        private readonly IRepository<AsaasInvoice> _asaasInvoice;
        private readonly IRepository<AsaasNotification> _asaasNotification;
        private readonly IRepository<AsaasPayment> _asaasPayment;
        private readonly IRepository<AsaasPaymentDunning> _asaasPaymentDunning;
        private readonly IRepository<AsaasReceivableAnticipation> _asaasReceivableAnticipation;
        private readonly IRepository<AsaasSubscription> _asaasSubscription;
        private readonly IRepository<AsaasTransfer> _asaasTransfer;
        private readonly IRepository<AsaasWebhook> _asaasWebhook;

        /// <summary>
        /// Stores the dependencies as given; nothing is checked for null here, so a missing
        /// dependency shows up only when a method first uses it.
        /// </summary>
        public AsaasSyncService(AsaasService asaasService,
                                IRepository<AsaasAccount> asaasAccount,
                                IRepository<AsaasBill> asaasBill,
                                IRepository<AsaasCreditBureauReport> asaasCreditBureauReport,
                                IRepository<AsaasCustomer> asaasCustomer,
                                IRepository<AsaasCustomerFiscalInfo> asaasCustomerFiscalInfo,
                                IRepository<AsaasFinancialTransaction> asaasFinancialTransaction,
                                IRepository<AsaasInstallment> asaasInstallment,
                                IRepository<AsaasInvoice> asaasInvoice,
                                IRepository<AsaasNotification> asaasNotification,
                                IRepository<AsaasPayment> asaasPayment,
                                IRepository<AsaasPaymentDunning> asaasPaymentDunning,
                                IRepository<AsaasReceivableAnticipation> asaasReceivableAnticipation,
                                IRepository<AsaasSubscription> asaasSubscription,
                                IRepository<AsaasTransfer> asaasTransfer,
                                IRepository<AsaasWebhook> asaasWebhook)
        {
            _asaasService = asaasService;
            _asaasAccount = asaasAccount;
            _asaasBill = asaasBill;
            _asaasCreditBureauReport = asaasCreditBureauReport;
            _asaasCustomer = asaasCustomer;
            _asaasCustomerFiscalInfo = asaasCustomerFiscalInfo;
            _asaasFinancialTransaction = asaasFinancialTransaction;
            _asaasInstallment = asaasInstallment;
            _asaasInvoice = asaasInvoice;
            _asaasNotification = asaasNotification;
            _asaasPayment = asaasPayment;
            _asaasPaymentDunning = asaasPaymentDunning;
            _asaasReceivableAnticipation = asaasReceivableAnticipation;
            _asaasSubscription = asaasSubscription;
            _asaasTransfer = asaasTransfer;
            _asaasWebhook = asaasWebhook;
        }

        /// <summary>
        /// Creates a gateway account for the given data without a prior lookup, so each call sends
        /// a create request. The local row is inserted first and then updated with the wallet id
        /// and API key from the response.
        /// </summary>
        public async Task<AsaasAccount> AccountCreate(AsaasAccount account)
        {
            // These are set before the insert so that, if the gateway call below throws, the saved
            // row is left marked as waiting to be inserted.
            account.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            account.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasAccount accountCreated = await _asaasAccount.InsertAsync(account);

            // The request is built from the argument rather than from the inserted row;
            // CompanyType is sent as the name of the enum member, and UseParentAccount is always
            // true.
            AccountCreateResponse asaasAccountResponse = 
            await _asaasService.AccountCreate(new AccountCreateRequest 
            { 
                Address = account.Address, 
                AddressNumber = account.AddressNumber, 
                CompanyType = account.EnumCompanyType.ToString(), 
                Complement = account.Complement, 
                CpfCnpj = account.CpfCnpj,
                Email = account.Email, 
                MobilePhone = account.MobilePhone, 
                Name = account.Name, 
                Phone = account.Phone, 
                PostalCode = account.PostalCode, 
                Province = account.Province, 
                OrganizationId = account.OrganizationId,
                UseParentAccount = true
            });

            // AsaasId and WalletId both take the response's WalletId, so for accounts the two
            // columns hold the same value.
            accountCreated.AsaasId = asaasAccountResponse.WalletId;
            accountCreated.WalletId = asaasAccountResponse.WalletId;
            // The API key returned by the gateway is kept on the local row and written by the
            // update below.
            accountCreated.ApiKey = asaasAccountResponse.ApiKey;

            // The inserted row is updated in place rather than inserted a second time.
            accountCreated = await _asaasAccount.UpdateAsync(accountCreated);

            return accountCreated;
        }
        /// <summary>
        /// Removes only the local account row; no gateway call is made.
        /// </summary>
        public async Task<AsaasAccount> AccountDelete(AsaasAccount account)
        {
            return await _asaasAccount.DeleteAsync(account);
        }

        /// <summary>
        /// Reads the account by its int id, asks the gateway for the current balance under that
        /// account's organization and user, and saves TotalBalance into CurrentBalance before
        /// returning it.
        /// </summary>
        public async Task<decimal> UpdateBalance(int accountId)
        {
            AsaasAccount account = _asaasAccount.Table.FirstOrDefault(x => x.Id == accountId);
            // Only OrganizationId and UserId from the row go into the request; the local Id is not
            // sent.
            var response = await _asaasService.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = account.OrganizationId, UserId = account.UserId });
            account.CurrentBalance = response.TotalBalance;
            // The change is written through Update followed by SaveChanges, both synchronous calls
            // inside this async method, unlike the UpdateAsync calls used elsewhere.
            _asaasAccount.Update(account);
            _asaasAccount.SaveChanges();
            return response.TotalBalance;
        }
        /// <summary>
        /// Same steps as the int overload but for a long id. It uses First, so an id with no row
        /// throws InvalidOperationException before any gateway call.
        /// </summary>
        public async Task<decimal> UpdateBalance(long accountId)
        {
            AsaasAccount account = _asaasAccount.Table.First(x => x.Id == accountId);
            var response = await _asaasService.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = account.OrganizationId, UserId = account.UserId });
            account.CurrentBalance = response.TotalBalance;
            _asaasAccount.Update(account);
            _asaasAccount.SaveChanges();
            return response.TotalBalance;
        }
        /// <summary>
        /// Takes an entity the caller already holds and reloads its row by Id. It writes the new
        /// balance to both objects, so the caller's instance shows the balance even though only the
        /// reloaded row is saved. The request uses the caller's OrganizationId and UserId, not the
        /// reloaded ones.
        /// </summary>
        public async Task<decimal> UpdateBalance(AsaasAccount account)
        {
            // An Id with no row makes First throw before the gateway is called.
            AsaasAccount accountLocal = _asaasAccount.Table.First(x => x.Id == account.Id);
            var response = await _asaasService.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = account.OrganizationId, UserId = account.UserId });
            // Chained assignment: the reloaded row gets TotalBalance first, and the same value
            // then goes to the caller's instance. Example: a TotalBalance of 150.00 leaves both
            // CurrentBalance values at 150.00.
            account.CurrentBalance = accountLocal.CurrentBalance = response.TotalBalance;
            _asaasAccount.Update(accountLocal);
            _asaasAccount.SaveChanges();
            return response.TotalBalance;
        }


        /// <summary>
        /// Get-or-create for a bill. The local row is saved first and the gateway is asked for a
        /// bill with the argument's AsaasId. Then either a new remote bill is created, or the
        /// remote values are copied over the local ones.
        /// </summary>
        public async Task<AsaasBill> BillCreate(AsaasBill bill)
        {
            bill.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            bill.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasBill billCreated = await _asaasBill.InsertAsync(bill);

            // The lookup uses the AsaasId the caller set; a null result is the only signal that a
            // remote create is needed.
            BillGetIdentificadorResponse billGetResponse = await _asaasService.BillGetById(bill.AsaasId);
            if (billGetResponse == null)
            {
                // The create request takes its values from the argument; only the new Id is read
                // back, so the other local fields keep the caller's values.
                BillCreateResponse billCreateResponse = await _asaasService.BillCreate(new BillCreateRequest
                {
                    IdentificationField = bill.IdentificationField,
                    ScheduleDate = bill.ScheduleDate,
                    Description = bill.Description,
                    Discount = bill.Discount,
                    DueDate = bill.DueDate,
                    Value = bill.Value
                });
                billCreated.AsaasId = billCreateResponse.Id;
            }
            else
            {
                // When the bill already exists remotely, the Id and every field the create request
                // would send are overwritten with the gateway's values.
                billCreated.AsaasId = billGetResponse.Id;
                billCreated.IdentificationField = billGetResponse.IdentificationField;
                billCreated.ScheduleDate = billGetResponse.ScheduleDate;
                billCreated.Description = billGetResponse.Description;
                billCreated.Discount = billGetResponse.Discount;
                billCreated.DueDate = billGetResponse.DueDate;
                billCreated.Value = billGetResponse.Value;
            }


            // Both branches end here, so a bill returned from this method is marked Synced with no
            // pending command.
            billCreated.EnumSyncStatus = EnumSyncStatus.Synced;
            billCreated.EnumSyncCommand = EnumSyncCommand.None;


            // The caller receives the result of this update, not the instance passed in.
            return await _asaasBill.UpdateAsync(billCreated);

        }
        /// <summary>
        /// Deletes only the local bill row; nothing is sent to the gateway.
        /// </summary>
        public async Task<AsaasBill> BillDelete(AsaasBill bill)
        {
            return await _asaasBill.DeleteAsync(bill);
        }



        /// <summary>
        /// Same get-or-create flow as BillCreate, applied to credit bureau reports and keyed by the
        /// argument's AsaasId.
        /// </summary>
        public async Task<AsaasCreditBureauReport> CreditBureauReportCreate(AsaasCreditBureauReport creditBureauReport)
        {
            creditBureauReport.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            creditBureauReport.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasCreditBureauReport creditBureauReportCreated = await _asaasCreditBureauReport.InsertAsync(creditBureauReport);

            // A null response from the lookup by AsaasId sends the flow to the create branch.
            CreditBureauReportGetResponse creditBureauReportGet = await _asaasService.CreditBureauReportGetById(creditBureauReport.AsaasId);
            if (creditBureauReportGet == null)
            {
                // DateCreated and DownloadUrl are sent along with CpfCnpj, State and Customer;
                // only the returned Id is stored.
                CreditBureauReportResponse creditBureauReportResponse = await _asaasService.CreditBureauReportCreate(new CreditBureauReportRequest
                {
                    DateCreated = creditBureauReport.DateCreated,
                    CpfCnpj = creditBureauReport.CpfCnpj,
                    State = creditBureauReport.State,
                    Customer = creditBureauReport.Customer,
                    DownloadUrl = creditBureauReport.DownloadUrl
                });
                creditBureauReportCreated.AsaasId = creditBureauReportResponse.Id;
            }
            else
            {
                // An existing remote report replaces all six local fields listed here, DownloadUrl
                // included.
                creditBureauReportCreated.AsaasId = creditBureauReportGet.Id;
                creditBureauReportCreated.DateCreated = creditBureauReportGet.DateCreated;
                creditBureauReportCreated.CpfCnpj = creditBureauReportGet.CpfCnpj;
                creditBureauReportCreated.State = creditBureauReportGet.State;
                creditBureauReportCreated.Customer = creditBureauReportGet.Customer;
                creditBureauReportCreated.DownloadUrl = creditBureauReportGet.DownloadUrl;
            }


            // Marked Synced in both branches just before the final update.
            creditBureauReportCreated.EnumSyncStatus = EnumSyncStatus.Synced;
            creditBureauReportCreated.EnumSyncCommand = EnumSyncCommand.None;


            return await _asaasCreditBureauReport.UpdateAsync(creditBureauReportCreated);

        }
        /// <summary>
        /// Local delete only; the gateway is not called.
        /// </summary>
        public async Task<AsaasCreditBureauReport> CreditBureauReportDelete(AsaasCreditBureauReport creditBureauReport)
        {
            return await _asaasCreditBureauReport.DeleteAsync(creditBureauReport);
        }


        /// <summary>
        /// Get-or-create for a customer, but the remote lookup is by CpfCnpj rather than by
        /// AsaasId. A customer already known to the gateway under the same document is therefore
        /// linked instead of created a second time.
        /// </summary>
        public async Task<AsaasCustomer> CustomerCreate(AsaasCustomer customer)
        {
            customer.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            customer.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasCustomer customerCreated = await _asaasCustomer.InsertAsync(customer);

            // The list request filters only on CpfCnpj; no other field of the local customer plays
            // a part in the match.
            ListPagedResponse<CustomerGetListResponse> customerGetListResponse = await _asaasService.CustomerGetList(new CustomerGetListRequest { CpfCnpj = customer.CpfCnpj });
            if (customerGetListResponse.AnyData())
            {
                // When several remote customers share the CpfCnpj, the first one in the returned
                // data is taken. Only its Id is copied, and the local name and address stay as
                // given.
                customerCreated.AsaasId = customerGetListResponse.Data.FirstOrDefault().Id;
                customerCreated.EnumSyncStatus = EnumSyncStatus.Synced;
                customerCreated.EnumSyncCommand = EnumSyncCommand.None;
            }
            else
            {
                // The new remote customer gets notifications disabled and an ExternalReference
                // made from the inserted row's Id, which is why the insert comes first. Example: a
                // local Id of 42 is sent as the string "42".
                CustomerCreateResponse customerCreateResponse = await _asaasService.CustomerCreate(new CustomerCreateRequest
                {
                    Name = customer.Name,
                    CpfCnpj = customer.CpfCnpj,
                    ExternalReference = customerCreated.Id.ToString(),
                    NotificationDisabled = true,
                    Address = customer.Address,
                    AddressNumber = customer.AddressNumber,
                    Complement = customer.Complement,
                    Observations = customer.Observations,
                    PostalCode = customer.PostalCode,
                    Province = customer.Province,
                    StateInscription = customer.StateInscription,
                    OrganizationId = customer.OrganizationId
                });
                // Only the Id is read from the response; status and command are set inside each
                // branch rather than once after them.
                customerCreated.AsaasId = customerCreateResponse.Id;
                customerCreated.EnumSyncStatus = EnumSyncStatus.Synced;
                customerCreated.EnumSyncCommand = EnumSyncCommand.None;
            }

            return await _asaasCustomer.UpdateAsync(customerCreated);
        }
        /// <summary>
        /// Removes the local customer row only.
        /// </summary>
        public async Task<AsaasCustomer> CustomerDelete(AsaasCustomer customer)
        {
            return await _asaasCustomer.DeleteAsync(customer);
        }


        /// <summary>
        /// Get-or-create for fiscal info. The remote read passes no id or key, so whether the
        /// create branch runs does not depend on any field of the argument.
        /// </summary>
        public async Task<AsaasCustomerFiscalInfo> CustomerFiscalInfoCreate(AsaasCustomerFiscalInfo customerFiscalInfo)
        {
            customerFiscalInfo.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            customerFiscalInfo.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasCustomerFiscalInfo customerFiscalInfoCreated = await _asaasCustomerFiscalInfo.InsertAsync(customerFiscalInfo);

            CustomerFiscalInfoGetResponse customerFiscalInfoGetResponse = await _asaasService.CustomerFiscalInfoGet();
            if (customerFiscalInfoGetResponse == null)
            {
                // The create response is not read, so in this branch the local row keeps the
                // values it was inserted with and no AsaasId is assigned.
                await _asaasService.CustomerFiscalInfoCreate(new CustomerFiscalInfoCreateRequest
                {
                    SimplesNacional = customerFiscalInfo.SimplesNacional,
                    RpsSerie = customerFiscalInfo.RpsSerie,
                    RpsNumber = customerFiscalInfo.RpsNumber,
                    LoteNumber = customerFiscalInfo.LoteNumber,
                    Username = customerFiscalInfo.Username,
                    SpecialTaxRegime = customerFiscalInfo.SpecialTaxRegime,
                    Email = customerFiscalInfo.Email,
                    Cnae = customerFiscalInfo.Cnae,
                    CulturalProjectsPromoter = customerFiscalInfo.CulturalProjectsPromoter,
                    MunicipalInscription = customerFiscalInfo.MunicipalInscription,
                    StateInscription = customerFiscalInfo.StateInscription
                });
            }
            else
            {
                // Here the remote values replace the local ones. This includes PasswordSent,
                // AccessTokenSent and CertificateSent, which are read from the gateway but are not
                // part of the create request above.
                customerFiscalInfoCreated.SimplesNacional = customerFiscalInfoGetResponse.SimplesNacional;
                customerFiscalInfoCreated.RpsSerie = customerFiscalInfoGetResponse.RpsSerie;
                customerFiscalInfoCreated.RpsNumber = customerFiscalInfoGetResponse.RpsNumber;
                customerFiscalInfoCreated.LoteNumber = customerFiscalInfoGetResponse.LoteNumber;
                customerFiscalInfoCreated.Username = customerFiscalInfoGetResponse.Username;
                customerFiscalInfoCreated.PasswordSent = customerFiscalInfoGetResponse.PasswordSent;
                customerFiscalInfoCreated.AccessTokenSent = customerFiscalInfoGetResponse.AccessTokenSent;
                customerFiscalInfoCreated.CertificateSent = customerFiscalInfoGetResponse.CertificateSent;
                customerFiscalInfoCreated.SpecialTaxRegime = customerFiscalInfoGetResponse.SpecialTaxRegime;
                customerFiscalInfoCreated.Email = customerFiscalInfoGetResponse.Email;
                customerFiscalInfoCreated.Cnae = customerFiscalInfoGetResponse.Cnae;
                customerFiscalInfoCreated.CulturalProjectsPromoter = customerFiscalInfoGetResponse.CulturalProjectsPromoter;
                customerFiscalInfoCreated.MunicipalInscription = customerFiscalInfoGetResponse.MunicipalInscription;
                customerFiscalInfoCreated.StateInscription = customerFiscalInfoGetResponse.StateInscription;
            }


            // Set in both branches before the final update.
            customerFiscalInfoCreated.EnumSyncStatus = EnumSyncStatus.Synced;
            customerFiscalInfoCreated.EnumSyncCommand = EnumSyncCommand.None;


            return await _asaasCustomerFiscalInfo.UpdateAsync(customerFiscalInfoCreated);
        }
        /// <summary>
        /// Deletes the local fiscal info row; no remote call.
        /// </summary>
        public async Task<AsaasCustomerFiscalInfo> CustomerFiscalInfoDelete(AsaasCustomerFiscalInfo customerFiscalInfo)
        {
            return await _asaasCustomerFiscalInfo.DeleteAsync(customerFiscalInfo);
        }


        /// <summary>
        /// Despite its name, this only pulls. It looks for the transaction on the gateway by
        /// AsaasId, copies the remote values in, and never creates anything remotely. The row is
        /// saved as Syncing with Restore before the search, so an exception during paging leaves it
        /// in that state.
        /// </summary>
        public async Task<AsaasFinancialTransaction> FinancialTransactionCreate(AsaasFinancialTransaction financialTransaction)
        {
            financialTransaction.EnumSyncStatus = EnumSyncStatus.Syncing;
            financialTransaction.EnumSyncCommand = EnumSyncCommand.Restore;
            await _asaasFinancialTransaction.UpdateAsync(financialTransaction);

            // The search window starts at the date of UpdatedAt minus five minutes, formatted as
            // yyyy-MM-dd, so only the date part is sent. Example: UpdatedAt 00:03 on a given day
            // gives 23:58 the day before, which widens the window by one whole day. Near midnight
            // this step keeps a transaction from falling just outside the window.
            // Pages are read until the AsaasId is found or the gateway reports no more pages; only
            // a transaction that is on none of them is treated as not found.
            ListPagedResponse<FinancialTransactionDataRequest> financialTransactions = null;
            // Stays null until a page holds a transaction whose Id equals the local AsaasId.
            FinancialTransactionDataRequest financialTransactionResponse = null;
            // Offset of the first page; each pass adds that page's Limit to it.
            var offset = 0;
            do
            {
                // Every page uses the same StartDate; only Offset changes between requests.
                financialTransactions = await _asaasService.FinancialTransactionGet(new FinancialTransactionRequest() { StartDate = financialTransaction.UpdatedAt.AddMinutes(-5).ToString("yyyy-MM-dd"), Offset = offset });
                // Example: with a Limit of 10, requests go out at offsets 0, 10 and 20, and so on,
                // until the item is found or HasMore is false.
                offset += financialTransactions.Limit;
                financialTransactionResponse = financialTransactions.Data.FirstOrDefault(item => item.Id == financialTransaction.AsaasId);
            } while (financialTransactionResponse == null && financialTransactions.HasMore);
            // NotFound keeps the Restore command set above, so the row still records that a pull
            // was requested.
            if (financialTransactionResponse == null)
            {
                financialTransaction.EnumSyncStatus = EnumSyncStatus.NotFound;
                await _asaasFinancialTransaction.UpdateAsync(financialTransaction);
                return financialTransaction;
            }

            // From here the row is filled from the matching item; status, command and copied
            // values are saved together by the final update.
            financialTransaction.EnumSyncStatus = EnumSyncStatus.Synced;
            financialTransaction.EnumSyncCommand = EnumSyncCommand.None;

            financialTransaction.Object = financialTransactionResponse.Object;
            financialTransaction.Value = financialTransactionResponse.Value;
            financialTransaction.Balance = financialTransactionResponse.Balance;
            financialTransaction.Type = financialTransactionResponse.Type;
            financialTransaction.Date = financialTransactionResponse.Date;
            financialTransaction.Description = financialTransactionResponse.Description;
            // PaymentId holds the gateway's payment id; the local payment's own Id goes into
            // PaymentZALNOTRAId below.
            financialTransaction.PaymentId = financialTransactionResponse.PaymentId;
            // PaymentZALNOTRAId is set only when a local payment with the same AsaasId already exists.
            // With no match it keeps whatever value it had before, so it can go stale.
            if (financialTransaction.PaymentId != null)
            {
                AsaasPayment asaasPaymentResponse = _asaasPayment.Table.FirstOrDefault(x=> x.AsaasId == financialTransactionResponse.PaymentId);
                if (asaasPaymentResponse != null) financialTransaction.PaymentZALNOTRAId = asaasPaymentResponse.Id;
            }
            // These ids are copied as the gateway sent them; unlike PaymentId, none of them is
            // mapped to a local row.
            financialTransaction.TransferId = financialTransactionResponse.TransferId;
            financialTransaction.AnticipationId = financialTransactionResponse.AnticipationId;
            financialTransaction.BillId = financialTransactionResponse.BillId;
            financialTransaction.InvoiceId = financialTransactionResponse.InvoiceId;
            financialTransaction.PaymentDunningId = financialTransactionResponse.PaymentDunningId;
            financialTransaction.CreditBureauReportId = financialTransactionResponse.CreditBureauReportId;

            return await _asaasFinancialTransaction.UpdateAsync(financialTransaction);

        }


        /// <summary>
        /// Pull-only refresh of an installment by its AsaasId: saved as Syncing with Restore,
        /// fetched, then saved either as NotFound or as Synced with the remote values.
        /// </summary>
        public async Task<AsaasInstallment> InstallmentUpdate(AsaasInstallment installment)
        {
            installment.EnumSyncStatus = EnumSyncStatus.Syncing;
            installment.EnumSyncCommand = EnumSyncCommand.Restore;
            await _asaasInstallment.UpdateAsync(installment);

            // A null response is treated as the installment not existing on the gateway.
            InstallmentResponse installmentResponse = await _asaasService.InstallmentGet(installment.AsaasId);
            if (installmentResponse == null)
            {
                // The command stays Restore when nothing is found.
                installment.EnumSyncStatus = EnumSyncStatus.NotFound;
                await _asaasInstallment.UpdateAsync(installment);
                return installment;
            }

            installment.EnumSyncStatus = EnumSyncStatus.Synced;
            installment.EnumSyncCommand = EnumSyncCommand.None;

            // Every field below is overwritten from the gateway, including Deleted, so an
            // installment deleted remotely stays in the local table with that flag.
            installment.Object = installmentResponse.Object;
            installment.Value = installmentResponse.Value;
            installment.NetValue = installmentResponse.NetValue;
            installment.PaymentValue = installmentResponse.PaymentValue;
            installment.InstallmentCount = installmentResponse.InstallmentCount;
            installment.BillingType = installmentResponse.BillingType;
            installment.PaymentDate = installmentResponse.PaymentDate;
            installment.Description = installmentResponse.Description;
            installment.ExpirationDay = installmentResponse.ExpirationDay;
            installment.Deleted = installmentResponse.Deleted;
            installment.DateCreated = installmentResponse.DateCreated;
            installment.Customer = installmentResponse.Customer;
            installment.PaymentLink = installmentResponse.PaymentLink;

            return await _asaasInstallment.UpdateAsync(installment);

        }


        /// <summary>
        /// Get-or-create for an invoice keyed by AsaasId. On create, the flat local tax columns are
        /// grouped into a nested Taxes object; on read, they are taken back out of it.
        /// </summary>
        public async Task<AsaasInvoice> InvoiceCreate(AsaasInvoice invoice)
        {
            invoice.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            invoice.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasInvoice invoiceCreated = await _asaasInvoice.InsertAsync(invoice);

            // The lookup result picks the branch: null creates, anything else copies.
            InvoiceOneResponse invoiceGet = await _asaasService.InvoiceGetById(invoice.AsaasId);
            if (invoiceGet == null)
            {
                // The request carries the local service, value, date and reference fields; Payment
                // and Installment are passed through as they are.
                InvoiceSheduleResponse invoiceSheduleResponse = await _asaasService.InvoiceCreate(new InvoiceSheduleRequest
                {
                    ServiceDescription = invoice.ServiceDescription,
                    Value = invoice.Value,
                    Deductions = invoice.Deductions,
                    EffectiveDate = invoice.EffectiveDate,
                    Observations = invoice.Observations,
                    Payment = invoice.Payment,
                    Installment = invoice.Installment,
                    ExternalReference = invoice.ExternalReference,
                    MunicipalServiceCode = invoice.MunicipalServiceCode,
                    MunicipalServiceName = invoice.MunicipalServiceName,
                    Taxes = new InvoiceSheduleTaxesRequest
                    {
                        RetainIss = invoice.RetainIss,
                        Iss = invoice.Iss,
                        Cofins = invoice.Cofins,
                        Csll = invoice.Csll,
                        Inss = invoice.Inss,
                        Ir = invoice.Ir,
                        Pis = invoice.Pis
                    }
                });
                // Only the Id comes back into the local row; status, numbers and document links
                // are not filled in this branch.
                invoiceCreated.AsaasId = invoiceSheduleResponse.Id;

            }
            else
            {
                // The existing remote invoice overwrites the local fields, including ones the
                // create request never sends, such as Status, PdfUrl, XmlUrl, Number and
                // ValidationCode.
                invoiceCreated.AsaasId = invoiceGet.Id;
                invoiceCreated.Status = invoiceGet.Status;
                invoiceCreated.Customer = invoiceGet.Customer;
                invoiceCreated.Type = invoiceGet.Type;
                invoiceCreated.StatusDescription = invoiceGet.StatusDescription;
                invoiceCreated.ServiceDescription = invoiceGet.ServiceDescription;
                invoiceCreated.PdfUrl = invoiceGet.PdfUrl;
                invoiceCreated.XmlUrl = invoiceGet.XmlUrl;
                invoiceCreated.RpsSerie = invoiceGet.RpsSerie;
                invoiceCreated.RpsNumber = invoiceGet.RpsNumber;
                invoiceCreated.Number = invoiceGet.Number;
                invoiceCreated.ValidationCode = invoiceGet.ValidationCode;
                invoiceCreated.Value = invoiceGet.Value;
                invoiceCreated.Deductions = invoiceGet.Deductions;
                invoiceCreated.EffectiveDate = invoiceGet.EffectiveDate;
                invoiceCreated.Observations = invoiceGet.Observations;
                invoiceCreated.EstimatedTaxesDescription = invoiceGet.EstimatedTaxesDescription;
                invoiceCreated.Payment = invoiceGet.Payment;
                invoiceCreated.Installment = invoiceGet.Installment;
                invoiceCreated.ExternalReference = invoiceGet.ExternalReference;
                invoiceCreated.MunicipalServiceCode = invoiceGet.MunicipalServiceCode;
                invoiceCreated.MunicipalServiceName = invoiceGet.MunicipalServiceName;
                // Without a Taxes object in the response, the local tax columns keep the values
                // the caller set.
                if (invoiceGet.Taxes != null)
                {
                    invoiceCreated.RetainIss = invoiceGet.Taxes.RetainIss;
                    invoiceCreated.Iss = invoiceGet.Taxes.Iss;
                    invoiceCreated.Cofins = invoiceGet.Taxes.Cofins;
                    invoiceCreated.Csll = invoiceGet.Taxes.Csll;
                    invoiceCreated.Inss = invoiceGet.Taxes.Inss;
                    invoiceCreated.Ir = invoiceGet.Taxes.Ir;
                    invoiceCreated.Pis = invoiceGet.Taxes.Pis;
                }

            }


            // Both branches end Synced with no command.
            invoiceCreated.EnumSyncStatus = EnumSyncStatus.Synced;
            invoiceCreated.EnumSyncCommand = EnumSyncCommand.None;


            return await _asaasInvoice.UpdateAsync(invoiceCreated);
        }
        /// <summary>
        /// Local invoice delete only.
        /// </summary>
        public async Task<AsaasInvoice> InvoiceDelete(AsaasInvoice invoice)
        {
            return await _asaasInvoice.DeleteAsync(invoice);
        }



        /// <summary>
        /// Pull-only refresh of a notification setting by AsaasId, with the same Syncing, NotFound
        /// and Synced steps as InstallmentUpdate.
        /// </summary>
        public async Task<AsaasNotification> NotificationUpdate(AsaasNotification notification)
        {
            notification.EnumSyncStatus = EnumSyncStatus.Syncing;
            notification.EnumSyncCommand = EnumSyncCommand.Restore;
            await _asaasNotification.UpdateAsync(notification);

            // A null here leaves the row NotFound with the Restore command still set.
            NotificationReceivedResponse notificationResponse = await _asaasService.NotificationGetById(notification.AsaasId);
            if (notificationResponse == null)
            {
                notification.EnumSyncStatus = EnumSyncStatus.NotFound;
                await _asaasNotification.UpdateAsync(notification);
                return notification;
            }

            notification.EnumSyncStatus = EnumSyncStatus.Synced;
            notification.EnumSyncCommand = EnumSyncCommand.None;

            // The remote copy overwrites Customer, every channel flag, Event, ScheduleOffset and
            // Deleted.
            notification.Customer = notificationResponse.Customer;
            notification.Enabled = notificationResponse.Enabled;
            notification.EmailEnabledForProvider = notificationResponse.EmailEnabledForProvider;
            notification.SmsEnabledForProvider = notificationResponse.SmsEnabledForProvider;
            notification.EmailEnabledForCustomer = notificationResponse.EmailEnabledForCustomer;
            notification.SmsEnabledForCustomer = notificationResponse.SmsEnabledForCustomer;
            notification.PhoneCallEnabledForCustomer = notificationResponse.PhoneCallEnabledForCustomer;
            notification.Event = notificationResponse.Event;
            notification.ScheduleOffset = notificationResponse.ScheduleOffset;
            notification.Deleted = notificationResponse.Deleted;
            return await _asaasNotification.UpdateAsync(notification);

        }


        /// <summary>
        /// Get-or-create for a payment keyed by AsaasId; the create request maps the local
        /// discount, interest, fine and split into their request types.
        /// </summary>
        public async Task<AsaasPayment> PaymentCreate(AsaasPayment payment)
        {

            payment.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            payment.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasPayment paymentCreated = await _asaasPayment.InsertAsync(payment);

            // The second argument is passed as null; a null response leads to the create branch.
            PaymentSingleChargeResponse asaasPayment = await _asaasService.PaymentSingleChargeGet(payment.AsaasId, null);
            if (asaasPayment == null)
            {
                // Holds the fields that are always sent; the optional parts below are attached
                // only when the local payment has them, so missing ones are left off the request.
                PaymentCreateRequest paymentCreateReques = new PaymentCreateRequest
                {
                    Customer = payment.Customer,
                    BillingType = payment.BillingType,
                    DueDate = payment.DueDate,
                    Value = payment.Value,
                    Description = payment.Description,
                };
                if (payment.Discount != null)
                {
                    // The discount sends DueDateLimitDays, Value and Type.
                    paymentCreateReques.Discount = new PaymentCreateDiscountRequest
                    {
                        DueDateLimitDays = payment.Discount.DueDateLimitDays,
                        Value = payment.Discount.Value,
                        Type = payment.Discount.Type
                    };
                }
                // Interest and fine each send only their Value.
                if (payment.Interest != null)
                {
                    paymentCreateReques.Interest = new PaymentCreateInterestRequest
                    {
                        Value = payment.Interest.Value
                    };
                }
                if (payment.Fine != null)
                {
                    paymentCreateReques.Fine = new PaymentCreateFineRequest
                    {
                        Value = payment.Fine.Value
                    };
                }
                if (payment.Split != null)
                {
                    // Each split entry maps to one request entry with its WalletId, FixedValue and
                    // PercentualValue; an empty local list gives an empty request list rather than
                    // none.
                    paymentCreateReques.Split = payment.Split.Select(s => new PaymentCreateSplitRequest { WalletId = s.WalletId, FixedValue = s.FixedValue, PercentualValue = s.PercentualValue }).ToList();
                }

                PaymentCreateResponse paymentCreateResponse = await _asaasService.PaymentCreate(paymentCreateReques);
                // The create response contributes only its Id.
                paymentCreated.AsaasId = paymentCreateResponse.Id;
            }
            else
            {
                // Only the id is taken from an existing remote payment, and the local values are
                // kept.
                paymentCreated.AsaasId = asaasPayment.Id;
            }
            // Shared end of both branches.
            paymentCreated.EnumSyncStatus = EnumSyncStatus.Synced;
            paymentCreated.EnumSyncCommand = EnumSyncCommand.None;
            return await _asaasPayment.UpdateAsync(paymentCreated);
        }
        /// <summary>
        /// Local payment delete only.
        /// </summary>
        public async Task<AsaasPayment> PaymentDelete(AsaasPayment payment)
        {
            return await _asaasPayment.DeleteAsync(payment);
        }


        /// <summary>
        /// Get-or-create for a dunning keyed by AsaasId, using the gateway's recovery lookup and
        /// create calls.
        /// </summary>
        public async Task<AsaasPaymentDunning> PaymentDunningCreate(AsaasPaymentDunning paymentDunning)
        {
            paymentDunning.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            paymentDunning.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasPaymentDunning paymentDunningCreated = await _asaasPaymentDunning.InsertAsync(paymentDunning);

            // Lookup by the argument's AsaasId; null means the dunning is created remotely.
            RecoveriesGetOnlyResponse paymentDunningGet = await _asaasService.RecoverieGetById(paymentDunning.AsaasId);
            if (paymentDunningGet == null)
            {
                // Customer contact and address fields are sent along with Payment, Description and
                // Type.
                RecoveriesResponse recoveriesResponse = await _asaasService.RecoverieCreate(new RecoveriesRequest
                {
                    Payment = paymentDunning.Payment,
                    Description = paymentDunning.Description,
                    CustomerName = paymentDunning.CustomerName,
                    CustomerCpfCnpj = paymentDunning.CustomerCpfCnpj,
                    CustomerPrimaryPhone = paymentDunning.CustomerPrimaryPhone,
                    CustomerSecondaryPhone = paymentDunning.CustomerSecondaryPhone,
                    CustomerPostalCode = paymentDunning.CustomerPostalCode,
                    CustomerAddress = paymentDunning.CustomerAddress,
                    CustomerAddressNumber = paymentDunning.CustomerAddressNumber,
                    CustomerProvince = paymentDunning.CustomerProvince,
                    CustomerComplement = paymentDunning.CustomerComplement,
                    Type = paymentDunning.Type
                });
                // Only the new Id is stored from the create response.
                paymentDunningCreated.AsaasId = recoveriesResponse.Id;
            }
            else
            {
                // AsaasId is not reassigned in this branch, so the row keeps the AsaasId it was
                // inserted with, the same value used for the lookup.
                paymentDunningCreated.Payment = paymentDunningGet.Payment;
                paymentDunningCreated.Description = paymentDunningGet.Description;
                paymentDunningCreated.Type = paymentDunningGet.Type;
                paymentDunningCreated.DunningNumber = paymentDunningGet.DunningNumber;
                paymentDunningCreated.Status = paymentDunningGet.Status;
                paymentDunningCreated.RequestDate = paymentDunningGet.RequestDate;
                paymentDunningCreated.Value = paymentDunningGet.Value;
                paymentDunningCreated.FeeValue = paymentDunningGet.FeeValue;
                paymentDunningCreated.NetValue = paymentDunningGet.NetValue;
                paymentDunningCreated.ReceivedInCashFeeValue = paymentDunningGet.ReceivedInCashFeeValue;
                paymentDunningCreated.DenialReason = paymentDunningGet.DenialReason;
                paymentDunningCreated.CancellationFeeValue = paymentDunningGet.CancellationFeeValue;
                paymentDunningCreated.CanBeCancelled = paymentDunningGet.CanBeCancelled;
                paymentDunningCreated.IsNecessaryResendDocumentation = paymentDunningGet.IsNecessaryResendDocumentation;

            }

            // Reached from both branches.
            paymentDunningCreated.EnumSyncStatus = EnumSyncStatus.Synced;
            paymentDunningCreated.EnumSyncCommand = EnumSyncCommand.None;


            return await _asaasPaymentDunning.UpdateAsync(paymentDunningCreated);

        }
        /// <summary>
        /// Deletes only the local dunning row.
        /// </summary>
        public async Task<AsaasPaymentDunning> PaymentDunningDelete(AsaasPaymentDunning paymentDunning)
        {
            return await _asaasPaymentDunning.DeleteAsync(paymentDunning);
        }



        /// <summary>
        /// Get-or-create for a receivable anticipation keyed by AsaasId; the create request sends
        /// only Installment, Payment and AgreementSignature.
        /// </summary>
        public async Task<AsaasReceivableAnticipation> ReceivableAnticipationCreate(AsaasReceivableAnticipation receivableAnticipation)
        {
            receivableAnticipation.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            receivableAnticipation.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasReceivableAnticipation receivableAnticipationCreated = await _asaasReceivableAnticipation.InsertAsync(receivableAnticipation);

            // A null lookup result means the anticipation is requested from the gateway.
            ReceivableAnticipationGetResponse receivableAnticipationGet = await _asaasService.ReceivableAnticipationGet(receivableAnticipation.AsaasId);
            if (receivableAnticipationGet == null)
            {
                ReceivableAnticipationResponse receivableAnticipationResponse = await _asaasService.ReceivableAnticipationCreate(new ReceivableAnticipationRequest
                {
                    Installment = receivableAnticipation.Installment,
                    Payment = receivableAnticipation.Payment,
                    AgreementSignature = receivableAnticipation.AgreementSignature
                });
                // The returned Id is the only value read from the create response.
                receivableAnticipationCreated.AsaasId = receivableAnticipationResponse.Id;
            }
            else
            {
                // As in PaymentDunningCreate, AsaasId is not reassigned here; the remote status,
                // dates, fee and values replace the local ones.
                receivableAnticipationCreated.Installment = receivableAnticipationGet.Installment;
                receivableAnticipationCreated.Payment = receivableAnticipationGet.Payment;
                receivableAnticipationCreated.Status = receivableAnticipationGet.Status;
                receivableAnticipationCreated.AnticipationDate = receivableAnticipationGet.AnticipationDate;
                receivableAnticipationCreated.DueDate = receivableAnticipationGet.DueDate;
                receivableAnticipationCreated.RequestDate = receivableAnticipationGet.RequestDate;
                receivableAnticipationCreated.Fee = receivableAnticipationGet.Fee;
                receivableAnticipationCreated.AnticipationDays = receivableAnticipationGet.AnticipationDays;
                receivableAnticipationCreated.NetValue = receivableAnticipationGet.NetValue;
                receivableAnticipationCreated.TotalValue = receivableAnticipationGet.TotalValue;
                receivableAnticipationCreated.Value = receivableAnticipationGet.Value;
                receivableAnticipationCreated.DenialObservation = receivableAnticipationGet.DenialObservation;

            }


            // Both branches end Synced before the final update.
            receivableAnticipationCreated.EnumSyncStatus = EnumSyncStatus.Synced;
            receivableAnticipationCreated.EnumSyncCommand = EnumSyncCommand.None;


            return await _asaasReceivableAnticipation.UpdateAsync(receivableAnticipationCreated);
        }
        /// <summary>
        /// Local delete only.
        /// </summary>
        public async Task<AsaasReceivableAnticipation> ReceivableAnticipationDelete(AsaasReceivableAnticipation receivableAnticipation)
        {
            return await _asaasReceivableAnticipation.DeleteAsync(receivableAnticipation);
        }


        /// <summary>
        /// Get-or-create for a subscription keyed by AsaasId. Unlike the other lookups, the get
        /// call and the create request both carry the subscription's OrganizationId.
        /// </summary>
        public async Task<AsaasSubscription> SubscriptionCreate(AsaasSubscription subscription)
        {
            subscription.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            subscription.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasSubscription subscriptionCreated = await _asaasSubscription.InsertAsync(subscription);

            // The OrganizationId goes in a BaseAsaasRequest alongside the AsaasId; a null result
            // leads to the create branch.
            SubscriptionRecoverResponse subscritionGet = await _asaasService.SubscriptionGet(subscription.AsaasId, new BaseAsaasRequest { OrganizationId = subscription.OrganizationId });
            if (subscritionGet == null)
            {
                // Billing type, cycle, next due date and description are sent as set locally;
                // discount, fine and interest each send their Value, and discount also sends
                // DueDateLimitDays.
                SubscriptionCreateResponse subscriptionCreateResponse = await _asaasService.SubscriptionCreate(new SubscriptionCreateRequest
                {
                    Value = subscription.Value,
                    Customer = subscription.Customer,
                    BillingType = subscription.BillingType,
                    Cycle = subscription.Cycle,
                    NextDueDate = subscription.NextDueDate,
                    Description = subscription.Description,
                    // A part the subscription does not have is left off the request.
                    Discount = subscription.Discount == null ? null : new SubscriptionCreateDiscountRequest
                    {
                        Value = subscription.Discount.Value,
                        DueDateLimitDays = subscription.Discount.DueDateLimitDays
                    },
                    Fine = subscription.Fine == null ? null : new SubscriptionCreateFineRequest
                    {
                        Value = subscription.Fine.Value
                    },
                    Interest = subscription.Interest == null ? null : new SubscriptionCreateInterestRequest
                    {
                        Value = subscription.Interest.Value
                    },
                    OrganizationId = subscription.OrganizationId
                });
                // Only the new Id is taken from the response.
                subscriptionCreated.AsaasId = subscriptionCreateResponse.Id;
            }
            else
            {
                // An existing remote subscription overwrites the scalar fields and Status; the
                // nested parts follow the rule in the comment below.
                subscriptionCreated.AsaasId = subscritionGet.Id;
                subscriptionCreated.Value = subscritionGet.Value;
                subscriptionCreated.DateCreated = subscritionGet.DateCreated;
                subscriptionCreated.Customer = subscritionGet.Customer;
                subscriptionCreated.PaymentLink = subscritionGet.PaymentLink;
                subscriptionCreated.BillingType = subscritionGet.BillingType;
                subscriptionCreated.Cycle = subscritionGet.Cycle;
                subscriptionCreated.NextDueDate = subscritionGet.NextDueDate;
                subscriptionCreated.Description = subscritionGet.Description;
                subscriptionCreated.Status = subscritionGet.Status;
                // The remote discount, fine and interest are copied only into sub-objects that
                // exist both locally and remotely.
                if (subscriptionCreated.Discount != null && subscritionGet.Discount != null)
                {
                    // Example: a local Discount facing a remote Discount takes both values, and a
                    // remote Discount with no local one is dropped.
                    subscriptionCreated.Discount.Value = subscritionGet.Discount.Value;
                    subscriptionCreated.Discount.DueDateLimitDays = subscritionGet.Discount.DueDateLimitDays;
                }
                if (subscriptionCreated.Fine != null && subscritionGet.Fine != null)
                {
                    subscriptionCreated.Fine.Value = subscritionGet.Fine.Value;
                    // Fine and Interest also take Type from the gateway, which the create request
                    // does not send.
                    subscriptionCreated.Fine.Type = subscritionGet.Fine.Type;
                }
                if (subscriptionCreated.Interest != null && subscritionGet.Interest != null)
                {
                    subscriptionCreated.Interest.Value = subscritionGet.Interest.Value;
                    subscriptionCreated.Interest.Type = subscritionGet.Interest.Type;
                }
                // Deleted is copied too, so a subscription deleted remotely stays in the local
                // table with that flag set.
                subscriptionCreated.Deleted = subscritionGet.Deleted;
            }

            // Both branches end Synced with no command.
            subscriptionCreated.EnumSyncStatus = EnumSyncStatus.Synced;
            subscriptionCreated.EnumSyncCommand = EnumSyncCommand.None;


            return await _asaasSubscription.UpdateAsync(subscriptionCreated);
        }
        /// <summary>
        /// Removes the local subscription row only.
        /// </summary>
        public async Task<AsaasSubscription> SubscriptionDelete(AsaasSubscription subscription)
        {
            return await _asaasSubscription.DeleteAsync(subscription);
        }


        /// <summary>
        /// Get-or-create for a transfer, limited to the ASAAS_ACCOUNT and BANK_ACCOUNT types; the
        /// destination details come from a local account found by the transfer's CpfCnpj.
        /// </summary>
        public async Task<AsaasTransfer> TransferCreate(AsaasTransfer transfer)
        {

            // Any other type returns the argument unchanged, without saving it or calling the
            // gateway.
            if (transfer.Type != "ASAAS_ACCOUNT" && transfer.Type != "BANK_ACCOUNT")
            {
                return transfer;
            }

            // Marked and inserted only after the type check passes.
            transfer.EnumSyncStatus = EnumSyncStatus.WaitingToSync;
            transfer.EnumSyncCommand = EnumSyncCommand.Insert;
            AsaasTransfer transferCreated = await _asaasTransfer.InsertAsync(transfer);

            // A null response for the transfer's AsaasId leads to a new remote transfer.
            TransferResponse asaasTransfer = await _asaasService.TransferSingleGet(transfer.AsaasId);
            if (asaasTransfer == null)
            {
                // The owner is the first local account whose CpfCnpj equals the transfer's; its
                // WalletId or BirthDate is used below.
                AsaasAccount transferOwner = _asaasAccount.Table.FirstOrDefault(account => account.CpfCnpj == transfer.CpfCnpj);
                if (transferOwner == null)
                {
                    // With no owner nothing is sent; the argument is saved as NotFound and
                    // returned, keeping its Insert command.
                    transfer.EnumSyncStatus = EnumSyncStatus.NotFound;
                    await _asaasTransfer.UpdateAsync(transfer);
                    return transfer;
                }
                else
                {
                    TransferResponse transferResponse = null;
                    // Type is already limited to the two cases below, so exactly one of them runs.
                    switch (transfer.Type)
                    {
                        case "ASAAS_ACCOUNT":
                            // Account-to-account transfer: only Value and the owner's WalletId are
                            // sent.
                            transferResponse = await _asaasService.TransferAccountAsaas(new TransferAsaasRequest
                            {
                                Value = transfer.Value,
                                WalletId = transferOwner.WalletId
                            });
                            break;
                        case "BANK_ACCOUNT":
                            // Bank transfer: bank code and name go into a nested Bank object, and
                            // the owner's BirthDate is sent as OwnerBirthDate; every other bank
                            // field comes from the transfer.
                            transferResponse = await _asaasService.TransferBank(new TransferRequest
                            {
                                Value = transfer.Value,
                                BankAccount = new BankAccount
                                {
                                    Bank = new BankRequest { Code = transfer.Code, Name = transfer.Name },
                                    AccountName = transfer.AccountName,
                                    OwnerName = transfer.OwnerName,
                                    OwnerBirthDate = transferOwner.BirthDate,
                                    CpfCnpj = transfer.CpfCnpj,
                                    Agency = transfer.Agency,
                                    AgencyDigit = transfer.AgencyDigit,
                                    Account = transfer.Account,
                                    AccountDigit = transfer.AccountDigit,
                                    BankAccountType = transfer.BankAccountType
                                }
                            });
                            break;
                    }
                    // A null gateway response throws NullReferenceException naming the type; the
                    // row then stays saved as WaitingToSync with Insert.
                    if(transferResponse == null)
                    {
                        throw new NullReferenceException("response is null when try to transfer: " + transfer.Type);
                    }
                    // Only the new Id is stored from the response.
                    transferCreated.AsaasId = transferResponse.Id;
                }
            }
            else
            {
                // An existing remote transfer overwrites the local values, Type included.
                transferCreated.AsaasId = asaasTransfer.Id;
                transferCreated.Object = asaasTransfer.Object;
                transferCreated.Type = asaasTransfer.Type;
                transferCreated.DateCreated = asaasTransfer.DateCreated;
                transferCreated.Value = asaasTransfer.Value;
                transferCreated.NetValue = asaasTransfer.NetValue;
                transferCreated.Status = asaasTransfer.Status;
                transferCreated.TransferFee = asaasTransfer.TransferFee;
                transferCreated.EffectiveDate = asaasTransfer.EffectiveDate;
                transferCreated.ScheduleDate = asaasTransfer.ScheduleDate;
                transferCreated.Authorized = asaasTransfer.Authorized;
                // Bank fields are copied only when the response has a BankAccount, and bank code
                // and name only when that also has a Bank; otherwise the local values stay.
                if (asaasTransfer.BankAccount != null)
                {
                    if (asaasTransfer.BankAccount.Bank != null)
                    {
                        transferCreated.Code = asaasTransfer.BankAccount.Bank.Code;
                        transferCreated.Name = asaasTransfer.BankAccount.Bank.Name;
                    }
                    transferCreated.AccountName = asaasTransfer.BankAccount.AccountName;
                    transferCreated.OwnerName = asaasTransfer.BankAccount.OwnerName;
                    transferCreated.CpfCnpj = asaasTransfer.BankAccount.CpfCnpj;
                    transferCreated.Agency = asaasTransfer.BankAccount.Agency;
                    transferCreated.AgencyDigit = asaasTransfer.BankAccount.AgencyDigit;
                    transferCreated.Account = asaasTransfer.BankAccount.Account;
                    transferCreated.AccountDigit = asaasTransfer.BankAccount.AccountDigit;
                    transferCreated.BankAccountType = asaasTransfer.BankAccount.BankAccountType;
                }
                // TransactionReceiptUrl is copied whether or not a bank account was present.
                transferCreated.TransactionReceiptUrl = asaasTransfer.TransactionReceiptUrl;
            }

            // Reached after either branch that got a gateway response.
            transferCreated.EnumSyncStatus = EnumSyncStatus.Synced;
            transferCreated.EnumSyncCommand = EnumSyncCommand.None;

            return await _asaasTransfer.UpdateAsync(transferCreated);
        }
        /// <summary>
        /// Local transfer delete only.
        /// </summary>
        public async Task<AsaasTransfer> TransferDelete(AsaasTransfer transfer)
        {
            return await _asaasTransfer.DeleteAsync(transfer);
        }


        /// <summary>
        /// Pull-only refresh that acts only on rows whose Type is DEFAULT. The lookup is sent as an
        /// empty BaseAsaasRequest, so nothing from the row goes into it.
        /// </summary>
        public async Task<AsaasWebhook> WebhookUpdate(AsaasWebhook webhook)
        {
            // Other types are returned as passed, with no save and no gateway call.
            if (webhook.Type != "DEFAULT")
            {
                return webhook;
            }

            webhook.EnumSyncStatus = EnumSyncStatus.Syncing;
            webhook.EnumSyncCommand = EnumSyncCommand.Restore;
            await _asaasWebhook.UpdateAsync(webhook);

            // The request has no fields set; a null response marks the row NotFound with Restore
            // still set.
            WebhookGetResponse webhookGet = await _asaasService.WebHookGet(new BaseAsaasRequest());
            if (webhookGet == null)
            {
                webhook.EnumSyncStatus = EnumSyncStatus.NotFound;
                await _asaasWebhook.UpdateAsync(webhook);
                return webhook;
            }

            // From here the row takes the remote values and is saved once at the end.
            webhook.EnumSyncStatus = EnumSyncStatus.Synced;
            webhook.EnumSyncCommand = EnumSyncCommand.None;

            webhook.Object = webhookGet.Object;
            webhook.Url = webhookGet.Url;
            webhook.Email = webhookGet.Email;
            webhook.Enabled = webhookGet.Enabled;
            webhook.Interrupted = webhookGet.Interrupted;
            webhook.ApiVersion = webhookGet.ApiVersion;
            // The AuthToken read from the gateway is stored on the local row.
            webhook.AuthToken = webhookGet.AuthToken;
            return await _asaasWebhook.UpdateAsync(webhook);

        }
        public async Task<AsaasWebhook> WebhookInvoiceUpdate(AsaasWebhook webhook)
        {
            // This method handles only the INVOICE webhook, and reads the invoice webhook's own
            // configuration.
            if (webhook.Type != "INVOICE")
            {
                return webhook;
            }

            // Same sequence as WebhookUpdate: Syncing with Restore is saved before the remote
            // read.
            webhook.EnumSyncStatus = EnumSyncStatus.Syncing;
            webhook.EnumSyncCommand = EnumSyncCommand.Restore;
            await _asaasWebhook.UpdateAsync(webhook);

            // Again an empty request, but sent through a separate gateway call from the default
            // webhook read.
            WebhookGetResponse webhookGet = await _asaasService.WebHookInvoiceGet(new BaseAsaasRequest());
            if (webhookGet == null)
            {
                webhook.EnumSyncStatus = EnumSyncStatus.NotFound;
                await _asaasWebhook.UpdateAsync(webhook);
                return webhook;
            }

            // The fields copied below are the same ones WebhookUpdate copies.
            webhook.EnumSyncStatus = EnumSyncStatus.Synced;
            webhook.EnumSyncCommand = EnumSyncCommand.None;

            webhook.Object = webhookGet.Object;
            webhook.Url = webhookGet.Url;
            webhook.Email = webhookGet.Email;
            webhook.Enabled = webhookGet.Enabled;
            webhook.Interrupted = webhookGet.Interrupted;
            webhook.ApiVersion = webhookGet.ApiVersion;
            webhook.AuthToken = webhookGet.AuthToken;
            return await _asaasWebhook.UpdateAsync(webhook);

        }

    }
}
