using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using CYBEREL.Data;
using CYBEREL.Data.Core;
using CYBEREL.DomainService.Payments.Asaas.BackgroundServices;
using CYBEREL.Service.AppEnviroment;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// The one joining of the library's classes, used by the worker, the example and the tests.
    /// </summary>
    public static class AsaasServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the database on SQLite, the repositories, the HTTP context accessor, the
        /// gateway client as a typed HTTP client, the sync services and logging. The connection
        /// string comes from ASAAS_DB when none is given, else a SQLite file in the working folder.
        /// </summary>
        public static IServiceCollection AddAsaas(this IServiceCollection services, string connectionString = null)
        {
            connectionString ??= AppEnviromentService.GetEnvironmentVariable<string>("ASAAS_DB", "Data Source=asaas.db", false);
            services.AddLogging();
            services.AddDbContext<AsaasDbContext>(options => options.UseSqlite(connectionString));
            services.AddScoped(typeof(IRepository<>), typeof(EfRepository<>));
            services.AddHttpContextAccessor();
            services.AddHttpClient<AsaasService>();
            services.AddScoped<AsaasSyncService>();
            services.AddScoped<AsaasBackgroundSyncService>();
            return services;
        }

        /// <summary>
        /// Creates the schema from the model when the database has none.
        /// </summary>
        public static void EnsureAsaasDatabase(this IServiceProvider provider)
        {
            using var scope = provider.CreateScope();
            scope.ServiceProvider.GetRequiredService<AsaasDbContext>().Database.EnsureCreated();
        }
    }
}
