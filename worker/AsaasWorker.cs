using Hangfire;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using CYBEREL.DomainService.Payments.Asaas;
using CYBEREL.DomainService.Payments.Asaas.BackgroundServices;

namespace Payments.Asaas.Worker
{
    /// <summary>
    /// The Hangfire worker: the library's services, a server on in-memory storage with jobs
    /// activated from the container, and the background sync jobs as recurring jobs.
    /// </summary>
    public static class AsaasWorker
    {
        /// <summary>
        /// Builds the host and registers the recurring jobs; the caller starts it.
        /// </summary>
        public static IHost Build(string connectionString = null)
        {
            var builder = Host.CreateApplicationBuilder();
            builder.Services.AddAsaas(connectionString);
            builder.Logging.AddFilter("Microsoft.EntityFrameworkCore", LogLevel.Warning);
            builder.Logging.AddFilter("System.Net.Http", LogLevel.Warning);
            builder.Services.AddHangfire(configuration => configuration.UseInMemoryStorage());
            builder.Services.AddHangfireServer();
            var host = builder.Build();
            host.Services.EnsureAsaasDatabase();
            AddRecurringJobs(host.Services.GetRequiredService<IRecurringJobManager>());
            return host;
        }

        /// <summary>
        /// Each batch job under its display name, hourly. The key redefinition shares its display
        /// name with the account list, so it gets an id of its own and runs only when triggered,
        /// as it replaces the stored keys.
        /// </summary>
        public static void AddRecurringJobs(IRecurringJobManager jobs)
        {
            jobs.AddOrUpdate<AsaasBackgroundSyncService>("asaas-sync-balance", x => x.SyncBalance(), Cron.Hourly());
            jobs.AddOrUpdate<AsaasBackgroundSyncService>("asaas-sync-account", x => x.SyncAccount(), Cron.Hourly());
            jobs.AddOrUpdate<AsaasBackgroundSyncService>("asaas-sync-account-list", x => x.SyncAccountList(), Cron.Hourly());
            jobs.AddOrUpdate<AsaasBackgroundSyncService>("asaas-sync-account-list-redefine-apikey", x => x.SyncRedefineApiKeyAccountList(), Cron.Never());
            jobs.AddOrUpdate<AsaasBackgroundSyncService>("asaas-sync-customer", x => x.SyncCustomer(), Cron.Hourly());
            jobs.AddOrUpdate<AsaasBackgroundSyncService>("asaas-sync-financialtransactions", x => x.SyncFinancialTransactions(), Cron.Hourly());
            jobs.AddOrUpdate<AsaasBackgroundSyncService>("asaas-sync-payment", x => x.SyncPayment(), Cron.Hourly());
            jobs.AddOrUpdate<AsaasBackgroundSyncService>("asaas-sync-transfer", x => x.SyncTransfer(), Cron.Hourly());
            jobs.AddOrUpdate<AsaasBackgroundSyncService>("asaas-sync-webhook", x => x.SyncWebhook(), Cron.Hourly());
        }
    }
}
