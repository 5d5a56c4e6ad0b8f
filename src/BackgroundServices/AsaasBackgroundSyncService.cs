/*
 * Keeps locally stored payment-service records (accounts, balances, customers, financial
 * transactions, payments, transfers and webhook registrations) in step with the remote API reached
 * through AsaasService and AsaasSyncService, as Hangfire jobs. Most areas have a sweep job that
 * loads the eligible accounts from GetAccountList and calls a narrower overload per account inside
 * its own try/catch, so one failing account is logged and the sweep moves on. Narrower overloads
 * take an id, look the entity up, and hand it to the entity overload. Incremental pulls start ten
 * days before the newest stored row, so recent rows come back again and are matched by AsaasId to
 * update instead of insert. The only state is the injected repositories, which every job reads and
 * writes directly.
 */
using Hangfire;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System.Security.Claims;
using CYBEREL.Data.Core;
using CYBEREL.DomainModel.Core;
using CYBEREL.DomainModel.Core.Enums;
using CYBEREL.DomainService.Payments.Asaas;
using CYBEREL.DomainService.Payments.Asaas.DomainModel;
using CYBEREL.DomainService.Payments.Asaas.Extensions;

namespace CYBEREL.DomainService.Payments.Asaas.BackgroundServices
{
    /// <summary>
    /// Holds no per-run state of its own: each job works only from the repositories, which are set
    /// once in the constructor, and from the responses it fetches during that call.
    /// </summary>
    public class AsaasBackgroundSyncService
    {
        protected readonly ILogger<AsaasBackgroundSyncService> _logger;

        protected IRepository<AsaasAccount> _asaasAccountRepository;
        protected IRepository<AsaasCustomer> _asaasCustomerRepository;
        protected IRepository<AsaasFinancialTransaction> _asaasFinancialTransactionRepository;
        /// <summary>
        /// _asaasPaymentRepository and the read-only _asaasPayment further down are both assigned
        /// from the same asaasPaymentRepository argument, so they refer to the same repository
        /// instance.
        /// </summary>
        protected IRepository<AsaasPayment> _asaasPaymentRepository;
        protected IRepository<AsaasSubscription> _asaasSubscription;
        protected IRepository<AsaasTransfer> _asaasTransferRepository;
        protected IRepository<AsaasNotification> _asaasNotificationRepository;
        protected IRepository<AsaasPaymentNotification> _asaasPaymentNotificationRepository;
        protected IRepository<AsaasPaymentSplit> _asaasPaymentSplitRepository;
        protected AsaasService _asaasService;
        protected AsaasSyncService _asaasSyncService;

        /// <summary>
        /// Read-only repositories, assigned once in the constructor; _asaasPayment is the one the
        /// sync code reads, to turn a remote payment id into a local row Id.
        /// </summary>
        protected readonly IRepository<AsaasBill> _asaasBill;       
        protected readonly IRepository<AsaasCreditBureauReport> _asaasCreditBureauReport; 
        protected readonly IRepository<AsaasCustomerFiscalInfo> _asaasCustomerFiscalInfo;
        protected readonly IRepository<AsaasInstallment> _asaasInstallment;
        protected readonly IRepository<AsaasInvoice> _asaasInvoice;
        protected readonly IRepository<AsaasNotification> _asaasNotification;
        protected readonly IRepository<AsaasPayment> _asaasPayment;
        protected readonly IRepository<AsaasPaymentDunning> _asaasPaymentDunning;
        protected readonly IRepository<AsaasReceivableAnticipation> _asaasReceivableAnticipation;
        protected readonly IRepository<AsaasWebhook> _asaasWebhook;

        /// <summary>
        /// Every dependency arrives through constructor injection, so the jobs below depend on the
        /// container that builds this class for Hangfire.
        /// </summary>
        public AsaasBackgroundSyncService(AsaasService asaasService,
            IRepository<AsaasAccount> asaasAccountRepository,
            IRepository<AsaasBill> asaasBillRepository,
            IRepository<AsaasCreditBureauReport> asaasCreditBureauReportRepository,
            IRepository<AsaasCustomer> asaasCustomerRepository,
            IRepository<AsaasCustomerFiscalInfo> asaasCustomerFiscalInfoRepository,
            IRepository<AsaasFinancialTransaction> asaasFinancialTransactionRepository,
            IRepository<AsaasInstallment> asaasInstallmentRepository,
            IRepository<AsaasInvoice> asaasInvoiceRepository,
            IRepository<AsaasNotification> asaasNotificationRepository,
            IRepository<AsaasPayment> asaasPaymentRepository,
            IRepository<AsaasPaymentDunning> asaasPaymentDunningRepository,
            IRepository<AsaasReceivableAnticipation> asaasReceivableAnticipationRepository,          
            IRepository<AsaasSubscription> asaasSubscriptionRepository,
            IRepository<AsaasTransfer> asaasTransferRepository,
            IRepository<AsaasWebhook> asaasWebhookRepository,
            AsaasSyncService asaasSyncService,
            ILogger<AsaasBackgroundSyncService> logger)
        {
            _asaasCustomerRepository = asaasCustomerRepository;
            _asaasPaymentRepository = asaasPaymentRepository;
            _asaasTransferRepository = asaasTransferRepository;
            _asaasFinancialTransactionRepository = asaasFinancialTransactionRepository;
            _asaasService = asaasService;
            _asaasAccountRepository = asaasAccountRepository;
            _asaasBill = asaasBillRepository;
            _asaasCreditBureauReport = asaasCreditBureauReportRepository;
            _asaasCustomerFiscalInfo = asaasCustomerFiscalInfoRepository;
            _asaasInstallment = asaasInstallmentRepository;
            _asaasInvoice = asaasInvoiceRepository;
            _asaasNotification = asaasNotificationRepository;
            _asaasPayment = asaasPaymentRepository;
            _asaasPaymentDunning = asaasPaymentDunningRepository;
            _asaasReceivableAnticipation = asaasReceivableAnticipationRepository;
            _asaasSubscription = asaasSubscriptionRepository;
            _asaasWebhook = asaasWebhookRepository;
            _asaasSyncService = asaasSyncService;

            
            _logger = logger;
        }
        /// <summary>
        /// Runs synchronously despite the Task signature and returns a materialized list, so
        /// callers can update and save accounts while they iterate it without an open query.
        /// </summary>
        public virtual async Task<List<AsaasAccount>> GetAccountList()
        {
           

            // Accounts qualify only when they belong to an organization (OrganizationId above
            // zero) and hold a non-null, non-empty ApiKey. Accounts without a key are skipped by
            // every sweep that uses this list.
            return _asaasAccountRepository.Table.Where(x => x.OrganizationId > 0 && x.ApiKey != null && x.ApiKey != "").ToList();
        }
        /// <summary>
        /// The sweep itself is never retried (Attempts = 0), and the 300-second lock keeps a second
        /// run of this job from overlapping one still in progress.
        /// </summary>
        [JobDisplayName("asaas-sync-balance")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncBalance()
        {
            

            var accoutList = await GetAccountList();
            foreach (var account in accoutList)
            {
                try
                {
                    // This is a direct method call, not an enqueued job, so the retry and lock
                    // attributes on the per-account overload do not apply here; its exceptions
                    // land in the catch below.
                    await SyncBalance(account.Id);
                }
                catch (Exception ex)
                {
                    // The log key carries the account Id, so a failing account can be traced while
                    // the rest of the list still syncs.
                    _logger.LogError(ex, $"asaas-sync-balance-{account.Id}");
                }
            }
        }
        /// <summary>
        /// When enqueued as its own job, this overload is retried up to three times by Hangfire;
        /// the balance update itself is delegated entirely to AsaasSyncService.
        /// </summary>
        [JobDisplayName("asaas-sync-balance-account")]
        [AutomaticRetry(Attempts = 3)]
        [DisableConcurrentExecution(timeoutInSeconds: 60)]
        public virtual async Task SyncBalance(long accountId)
        {

            await _asaasSyncService.UpdateBalance(accountId);
            
        }
        /// <summary>
        /// Same as the id overload but passes an already loaded entity through, which avoids
        /// another lookup when the caller has the account at hand.
        /// </summary>
        [JobDisplayName("asaas-sync-balance-id")]
        [AutomaticRetry(Attempts = 3)]
        [DisableConcurrentExecution(timeoutInSeconds: 60)]
        public virtual async Task SyncBalance(AsaasAccount account)
        {

            await _asaasSyncService.UpdateBalance(account);

        }


        /// <summary>
        /// Refreshes each account's WalletId from the wallet list returned for its OrganizationId
        /// and UserId.
        /// </summary>
        [JobDisplayName("asaas-sync-account")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 60)]
        public virtual async Task SyncAccount()
        {
          

            var accoutList = await GetAccountList();
            foreach (var account in accoutList)
            {
                try
                {
                    var accountWallet = await _asaasService.AccountWallet(new BaseAsaasRequest { OrganizationId = account.OrganizationId, UserId = account.UserId });
                    // A null response or an empty Data list leaves the stored WalletId as it was;
                    // when several wallets come back, only the first one is kept.
                    if (accountWallet != null && accountWallet.Data.Count > 0)
                    {
                        account.WalletId = accountWallet.Data[0].Id;
                        _asaasAccountRepository.Update(account);
                        // Saving inside the loop commits each account at once, so accounts handled
                        // before a later failure keep their new WalletId.
                        _asaasAccountRepository.SaveChanges();
                    }
                }catch(Exception ex)
                {
                    _logger.LogError(ex, $"asaas-sync-account-{account.Id}");
                }
            }
        }
        /// <summary>
        /// Looks up organization-level accounts (no UserId) of OrganizationId 58 through the root
        /// account by document number, then stores the remote WalletId and AsaasId.
        /// </summary>
        [JobDisplayName("asaas-sync-account-list")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncAccountList()
        {
           
            var accoutList = await GetAccountList();
            // The filter runs in memory over the list GetAccountList already loaded, so only
            // accounts with an ApiKey are considered.
            foreach (var account in accoutList.Where(x=> x.OrganizationId == 58 && x.UserId == null))
            {
                // Formatting is removed before the lookup: "12.345.678/0001-90" becomes
                // "12345678000190". A null CpfCnpj throws here, and with no try/catch in this loop
                // that ends the run for all later accounts.
                var myAccont = await _asaasService.AccountGetList(new AccountGetListRequest() {  CpfCnpj = account.CpfCnpj.Replace(".", "").Replace("-", "").Replace("/", ""), UseRootAccount= true });          
                if (myAccont!=null && myAccont.Data.Count > 0)
                {
                    // Only the first match is used; if the lookup returns several accounts for the
                    // same document, the rest are ignored.
                    account.WalletId = myAccont.Data[0].WalletId;
                    account.AsaasId = myAccont.Data[0].Id;
                    _asaasAccountRepository.Update(account);
                    _asaasAccountRepository.SaveChanges();
                }

            }
        }

        [JobDisplayName("asaas-sync-account-list")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncRedefineApiKeyAccountList()
        {
            
            var accoutList = await GetAccountList();
            foreach (var account in accoutList.Where(x => x.OrganizationId == 58 && x.UserId == null))
            {
                var myAccont = await _asaasService.AccountGetList(new AccountGetListRequest() { CpfCnpj = account.CpfCnpj.Replace(".", "").Replace("-", "").Replace("/", ""), UseRootAccount = true });
                if (myAccont != null && myAccont.Data.Count > 0)
                {
                    // Requests a new API key for the matched remote account through the root
                    // account. If this call returns null, reading ApiKey below throws and the
                    // remaining accounts are not processed.
                    var newapi = await _asaasService.AccountRedefineApiKey(new RedefineApiKeyRequest() { Email = "admin@client.example", Id = myAccont.Data[0].Id, Password ="", UseRootAccount=true});
                    
                    account.WalletId = myAccont.Data[0].WalletId;
                    account.AsaasId = myAccont.Data[0].Id;
                    // The stored ApiKey is overwritten with the new one, and the previous value is
                    // not kept anywhere in this method.
                    account.ApiKey = newapi.ApiKey;
                    _asaasAccountRepository.Update(account);
                    _asaasAccountRepository.SaveChanges();
                }

            }
        }


        /// <summary>
        /// Customer sweep: each account is imported on its own, and a failure in one is logged
        /// without stopping the others.
        /// </summary>
        [JobDisplayName("asaas-sync-customer")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncCustomer()
        {


            var accoutList = await GetAccountList();
            foreach (var account in accoutList)
            {
                try
                {
                    await SyncCustomer(account);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, $"asaas-sync-customer-{account.Id}");
                }
            }
        }
        [JobDisplayName("asaas-sync-customer-account")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncCustomer(AsaasAccount asaasAccount)
        {
            try
            {
                // The offset moves by the Limit each response reports, so with a Limit of 10 the
                // requests ask for offsets 0, 10, 20 and so on until a page reports no more data.
                var offset = 0;
                ListPagedResponse<CustomerGetListResponse> customerListResponse = null;
                do
                {
                    customerListResponse = await _asaasService.CustomerGetList(new CustomerGetListRequest() { Offset = offset, OrganizationId = asaasAccount.OrganizationId, UserId = asaasAccount.UserId });
                    offset += customerListResponse.Limit;
                    foreach (var customer in customerListResponse.Data)
                    {
                        try
                        {
                            // Customers are matched by digits-only CPF/CNPJ within this account's
                            // organization. A document already stored there is not inserted
                            // again, and existing rows are never updated here.
                            var cpfClean = customer.CpfCnpj.OnlyNumbers();
                            var customerInTable = _asaasCustomerRepository.Table.FirstOrDefault(x => x.CpfCnpj == cpfClean && x.OrganizationId == asaasAccount.OrganizationId);
                            if (customerInTable == null)
                            {
                                // New rows are marked Synchronized, with EnumSyncCommand.Nothing
                                // and EnumSyncStrategy.AsaasToFv, and their timestamps are taken
                                // in UTC.
                                _asaasCustomerRepository.Insert(new AsaasCustomer
                                {
                                    AsaasId = customer.Id,
                                    CpfCnpj = cpfClean,
                                    Name = customer.Name,
                                    City = 1,
                                    Deleted = false,
                                    EnumSyncCommand = EnumSyncCommand.Nothing,
                                    EnumSyncStatus = EnumSyncStatus.Synchronized,
                                    EnumSyncStrategy = EnumSyncStrategy.AsaasToFv,
                                    OrganizationId = asaasAccount.OrganizationId,
                                    CreatedAt = DateTime.UtcNow,
                                    UpdatedAt = DateTime.UtcNow,
                                    CreatedBy = 1,
                                    UpdatedBy = 1,
                                });
                            }
                        }
                        catch (Exception exInternal)
                        {
                            // Catching per customer keeps one bad record, such as one with a null
                            // CpfCnpj, from aborting the rest of the page and the pages after it.
                            _logger.LogError(exInternal, $"asaas-sync-customer-{asaasAccount.Id}-{customer.Id}");
                        }
                        
                    }


                } while (customerListResponse.HasMore);
            }catch
            {
                // The exception is rethrown unchanged, so a paging failure surfaces in the sweep's
                // per-account catch.
                throw;
            }
        }
        [JobDisplayName("asaas-sync-customer-account-id")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncCustomer(long organizationId)
        {
            // Chooses the organization-level account, the one with no UserId. If none exists the
            // result is null and the next line throws.
            var asaasAccount = _asaasAccountRepository.Table.FirstOrDefault(x => x.OrganizationId == organizationId && x.UserId == null);
            await _asaasService.CustomerGetList(new CustomerGetListRequest() { OrganizationId = asaasAccount.OrganizationId });
        }

        [JobDisplayName("asaas-sync-financialtransactions")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncFinancialTransactions()
        {


            // Financial-transaction sweep over the same account list; each account is handled
            // inside its own try/catch.
            var accoutList = await GetAccountList();
            foreach (var account in accoutList)
            {
                try
                {
                    await SyncFinancialTransactions(account);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, $"asaas-sync-customer-{account.Id}");
                }
            }
        }

        [JobDisplayName("asaas-sync-financialtransactions-id")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncFinancialTransactions(long id)
        {
            // If no account has this Id, null is passed on, and the entity overload throws when it
            // reads OrganizationId.
            await SyncFinancialTransactions(_asaasAccountRepository.Table.FirstOrDefault(x => x.Id == id));
        }


        [JobDisplayName("asaas-sync-financialtransactions-account")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncFinancialTransactions(AsaasAccount asaasAccount)
        {
            // Finds the newest stored transaction for this organization and user, which sets where
            // the next pull begins.
            var itemOrdem = _asaasFinancialTransactionRepository.Table.Where(x => x.OrganizationId == asaasAccount.OrganizationId && x.UserId == asaasAccount.UserId).OrderByDescending(x => x.Date).FirstOrDefault();
            // With no stored rows, the pull starts from this fixed fallback date, formatted
            // yyyy-MM-dd as the request expects.
            string lastDate = new DateTime(2000, 01, 01).ToString("yyyy-MM-dd");

            if (itemOrdem != null)
            {
                // The start is moved back ten days from the newest stored Date, so a newest row on
                // day D gives a start of D minus 10; rows changed in that window are fetched again
                // and updated rather than duplicated.
                lastDate = (itemOrdem.Date ?? new DateTime(2000, 01, 01)).Date.AddDays(-10).ToString("yyyy-MM-dd");

            }
            var request = new FinancialTransactionRequest() { OrganizationId = asaasAccount.OrganizationId, UserId = asaasAccount.UserId, StartDate = lastDate };
            // A single request is made, and every entry in the Data it returns is processed below.
            var itemList = await _asaasService.FinancialTransactionGet(request);
            foreach (var item in itemList.Data)
            {
                // The match uses AsaasId alone, with no organization filter.
                var itemAccount = _asaasFinancialTransactionRepository
                    .Table.FirstOrDefault(x => x.AsaasId == item.Id);
                if (itemAccount == null)
                {
                    itemAccount= _asaasFinancialTransactionRepository.Insert(
                        new AsaasFinancialTransaction()
                        {
                            AnticipationId = item.AnticipationId,
                            AsaasId = item.Id,
                            Balance = item.Balance,
                            BillId = item.BillId,
                            CreditBureauReportId = item.CreditBureauReportId,
                            Date = item.Date,
                            Description = item.Description,
                            InvoiceId = item.InvoiceId,
                            OrganizationId = asaasAccount.OrganizationId,
                            PaymentDunningId = item.PaymentDunningId,
                            PaymentId = item.PaymentId,
                            TransferId = item.TransferId,
                            PaymentZALNOTRAId = item.PaymentId != null ? _asaasPayment.Table.FirstOrDefault(x => x.AsaasId == item.PaymentId)?.Id : null,
                            Type = item.Type,
                            Value = item.Value,
                            UserId=asaasAccount.UserId          
                        });
                }else
                {
                    itemAccount.AnticipationId = item.AnticipationId;
                    itemAccount.AsaasId = item.Id;
                    itemAccount.Balance = item.Balance;
                    itemAccount.BillId = item.BillId;
                    itemAccount.CreditBureauReportId = item.CreditBureauReportId;
                    itemAccount.Date = item.Date;
                    itemAccount.Description = item.Description;
                    itemAccount.InvoiceId = item.InvoiceId;
                    itemAccount.OrganizationId = asaasAccount.OrganizationId;
                    itemAccount.Date = item.Date;
                    itemAccount.PaymentDunningId = item.PaymentDunningId;
                    itemAccount.PaymentId = item.PaymentId;
                    // The link is refreshed only when the remote item names a payment, so an
                    // existing link is kept when the item carries no PaymentId.
                    if (item.PaymentId!=null)
                    {
                        itemAccount.PaymentZALNOTRAId = _asaasPayment.Table.FirstOrDefault(x => x.AsaasId == item.PaymentId)?.Id;
                    }
                    itemAccount.TransferId = item.TransferId;
                    itemAccount.Type = item.Type;
                    itemAccount.Value = item.Value;
                    itemAccount.UserId = asaasAccount.UserId;
                    itemAccount.OrganizationId = asaasAccount.OrganizationId;
                    _asaasFinancialTransactionRepository.Update(itemAccount);
                }
            }

        }


        /// <summary>
        /// Payment sweep: each account's customers are refreshed in turn, and a failure in one
        /// account is logged without stopping the others.
        /// </summary>
        [JobDisplayName("asaas-sync-payment")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncPayment()
        {


            var accoutList = await GetAccountList();
            foreach (var account in accoutList)
            {
                try
                {
                    await SyncPayment(account);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, $"asaas-sync-payment-{account.Id}");
                }
            }
        }

        [JobDisplayName("asaas-sync-payment-account")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncPayment(AsaasAccount asaasAccount)
        {
            // Only customers whose EnumDataState is Synchronizing or Synchronized are refreshed;
            // customers in any other state are skipped.
            var customerList = _asaasCustomerRepository.Table.Where(x => x.OrganizationId == asaasAccount.OrganizationId && (x.EnumDataState == EnumDataState.Synchronizing || x.EnumDataState == EnumDataState.Synchronized)).ToList();


            foreach (var customer in customerList)
            {
                try
                {
                    
                    // Passes the local customer Id, not the AsaasId; the per-customer overload
                    // loads the row again by this Id.
                    await SyncPayment(customer.Id);
                }catch(Exception ex)
                {
                    _logger.LogError(ex, $"asaas-sync-payment-customerid-{customer.Id}");
                }
            }

            
        }


        [JobDisplayName("asaas-sync-payment-customerid")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncPayment(long customerId)
        {
            // The customer's AsaasId and OrganizationId from this row scope the remote request
            // below.
            var customer = _asaasCustomerRepository.GetById(customerId);
            try
            {



                var list = await _asaasService.PaymentSingleGetList(new PaymentListRequest() { Customer = customer.AsaasId, OrganizationId = customer.OrganizationId });

                // Data is read only when TotalCount is positive, so an empty result leaves every
                // stored payment untouched.
                if (0 < list.TotalCount)
                {
                    foreach (var item in list.Data)
                    {
                        // A payment counts as the same one only when both the AsaasId and the
                        // organization match.
                        var payment = _asaasPaymentRepository.Table
                            .FirstOrDefault(x => x.AsaasId == item.Id && x.OrganizationId == customer.OrganizationId);
                        if (payment != null)
                        {
                            // An empty or null remote PaymentDate clears the stored date; any
                            // other value is parsed with DateTime.Parse using the current culture.
                            payment.PaymentDate = string.IsNullOrEmpty(item.PaymentDate) ? null : DateTime.Parse(item.PaymentDate);
                            payment.Status = item.Status;
                            payment.Anticipated = item.Anticipated;
                            payment.BankSlipUrl = item.BankSlipUrl;
                            payment.InvoiceNumber = item.InvoiceNumber;
                            payment.InvoiceUrl = item.InvoiceUrl;
                            payment.Deleted = item.Deleted;
                            // These two stamps use local time (DateTime.Now), while the rows
                            // inserted elsewhere in this class use UTC.
                            payment.UpdatedAt = DateTime.Now;
                            payment.LastSyncDateTime = DateTime.Now;
                            _asaasPaymentRepository.Update(payment);
                            // Each payment is saved as soon as it is updated, so payments written
                            // before a failure stay committed.
                            _asaasPaymentRepository.SaveChanges();

                        }
                    }
                }
            }
            catch
            {
                throw;
            }

        }



        /// <summary>
        /// Transfer sweep over the account list, with one try/catch per account.
        /// </summary>
        [JobDisplayName("asaas-sync-transfer")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncTransfer()
        {
            var accoutList = await GetAccountList();
            foreach (var account in accoutList)
            {
                try
                {
                    await SyncTransfer(account);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, $"asaas-sync-transfer-{account.Id}");
                }
            }
        }
        [JobDisplayName("asaas-sync-transfer-id")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncTransfer(long asaasAccountId)
        {
            // If no account has this Id, the null goes on and the entity overload throws when it
            // reads OrganizationId.
            await SyncTransfer(_asaasAccountRepository.Table.FirstOrDefault(x=>x.Id== asaasAccountId ));
        }
        [JobDisplayName("asaas-sync-transfer-account")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncTransfer(AsaasAccount asaasAccount)
        {
            var itemOrdem = _asaasTransferRepository.Table.Where(x => x.OrganizationId == asaasAccount.OrganizationId && x.UserId == asaasAccount.UserId).OrderByDescending(x => x.DateCreated).FirstOrDefault();
            string lastDate = new DateTime(2000, 01, 01).ToString("yyyy-MM-dd");

            if (itemOrdem != null)
            {
                   // Uses the same ten-day overlap as the financial-transaction pull: the day of
                   // the newest DateCreated minus ten days, or the fixed fallback date when
                   // nothing is stored.
                   lastDate = (itemOrdem.DateCreated ?? new DateTime(2000, 01, 01)).Date.AddDays(-10).ToString("yyyy-MM-dd");
     
            }
            var result = await _asaasService.TransferGetList(new TransferListRequest() { OrganizationId = asaasAccount.OrganizationId, UserId = asaasAccount.UserId, DateCreated =lastDate });
            
            foreach (var transfer in result.Data)
            {
                // Transfers are upserted one after another, and each one saves on its own.
                await SyncTransfer(asaasAccount, transfer);
            }
        }

        /// <summary>
        /// Upserts a single transfer by AsaasId. Inserts copy every field, while updates refresh
        /// only the fields that can change after creation.
        /// </summary>
        public virtual async Task SyncTransfer(AsaasAccount asaasAccount, TransferResponse transfer)
        {
            // Matching is by AsaasId alone across all organizations, as with financial
            // transactions.
            var itemTransfer = _asaasTransferRepository.Table.FirstOrDefault(x => x.AsaasId == transfer.Id);
            if (itemTransfer == null)
            {
                itemTransfer=_asaasTransferRepository.Insert(new AsaasTransfer
                {
                    CpfCnpj = transfer.BankAccount?.CpfCnpj,
                    AsaasId = transfer.Id,
                    AccountDigit = transfer.BankAccount?.AccountDigit,
                    AccountName = transfer.BankAccount?.AccountName,
                    Agency = transfer.BankAccount?.Agency,
                    AgencyDigit = transfer.BankAccount?.AgencyDigit,
                    Authorized = transfer.Authorized,
                    DateCreated = transfer.DateCreated,
                    EffectiveDate = transfer.EffectiveDate,
                    OperationType = transfer.OperationType,
                    FailReason = transfer.FailReason,
                    NetValue = transfer.NetValue,
                    OrganizationId = asaasAccount.OrganizationId,
                    OwnerName = transfer.OwnerName,
                    ScheduleDate = transfer.ScheduleDate,
                    Status = transfer.Status,
                    TransactionReceiptUrl = transfer.TransactionReceiptUrl,
                    TransferFee = transfer.TransferFee,
                    Type = transfer.Type,
                    Value = transfer.Value,
                    UserId =asaasAccount.UserId,
                    Account= transfer.Account?.CpfCnpj,
                    BankAccountType= transfer.BankAccount?.BankAccountType,


                });
                _asaasTransferRepository.SaveChanges();
            }else
            {
                // Bank details, CpfCnpj, Account, DateCreated, Type and OrganizationId keep their
                // values from the first insert; only the status, fee, value, scheduling and
                // receipt fields are overwritten here.
                itemTransfer.Status = transfer.Status;
                itemTransfer.UserId = asaasAccount.UserId;
                itemTransfer.OperationType = transfer.OperationType;
                itemTransfer.FailReason = transfer.FailReason;
                itemTransfer.EffectiveDate = transfer.EffectiveDate;
                itemTransfer.TransferFee = transfer.TransferFee;
                itemTransfer.Authorized = transfer.Authorized;
                itemTransfer.NetValue = transfer.NetValue;
                itemTransfer.Value = transfer.Value;
                itemTransfer.ScheduleDate = transfer.ScheduleDate;
                itemTransfer.TransactionReceiptUrl = transfer.TransactionReceiptUrl;

                _asaasTransferRepository.Update(itemTransfer);
                _asaasTransferRepository.SaveChanges();
            }

            
        }

        /// <summary>
        /// Webhook sweep: each eligible account has its three webhook registrations set again, one
        /// account at a time.
        /// </summary>
        [JobDisplayName("asaas-sync-webhook")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncWebhook()
        {
            var accoutList = await GetAccountList();
            foreach (var account in accoutList)
            {
                try
                {
                    await SyncWebhook(account);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, $"asaas-sync-webhook-{account.Id}");
                }
            }
        }
        [JobDisplayName("asaas-sync-webhook-id")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncWebhook(long id)
        {
            // An unknown Id gives a null account, and the entity overload then throws when it
            // reads UserId.
            await SyncWebhook(_asaasAccountRepository.Table.FirstOrDefault(x=>x.Id==id));

        }
        [JobDisplayName("asaas-sync-webhook-account")]
        [AutomaticRetry(Attempts = 0)]
        [DisableConcurrentExecution(timeoutInSeconds: 300)]
        public virtual async Task SyncWebhook(AsaasAccount account)
        {
            
                // The calls are awaited one after another, so if an earlier registration throws,
                // the later ones for this account are not attempted.
                await _asaasService.WebhookUpdate(new WebhookUpdateRequest()
                {

                    url = "https://portal-api.example/api/AsaasWebhook/payment",
                    email = "contact@vendor.example",
                    interrupted = false,
                    enabled = true,
                    apiVersion = 3,
                    authToken = "YOUR_WEBHOOK_AUTH_TOKEN",
                    UserId = account.UserId,
                    OrganizationId = account.OrganizationId
                });
                // Invoice events use a separate endpoint path but the same email, token, API
                // version and enabled state as the payment webhook.
                await _asaasService.WebhookInvoiceUpdate(new WebhookUpdateRequest()
                {
                    url = "https://portal-api.example/api/AsaasWebhook/invoice",
                    email = "contact@vendor.example",
                    interrupted = false,
                    enabled = true,
                    apiVersion = 3,
                    authToken = "YOUR_WEBHOOK_AUTH_TOKEN",
                    UserId = account.UserId,
                    OrganizationId = account.OrganizationId
                });


                // Transfer events complete the set; this registration is also scoped to the
                // account's UserId and OrganizationId.
                await _asaasService.WebhookTransferUpdate(new WebhookUpdateRequest()
                {
                    url = "https://portal-api.example/api/AsaasWebhook/transfer",
                    email = "contact@vendor.example",
                    interrupted = false,
                    enabled = true,
                    apiVersion = 3,
                    authToken = "YOUR_WEBHOOK_AUTH_TOKEN",
                    UserId = account.UserId,
                    OrganizationId = account.OrganizationId

                });



        }

    }
}
