/*
 * Maps the local gateway entities and the request tracking rows into one EF Core model, from which
 * EnsureAsaasDatabase builds the schema. Each entity is listed by name, so a class left out of
 * OnModelCreating gets no table unless a mapped entity reaches it.
 */
using Microsoft.EntityFrameworkCore;
using CYBEREL.DomainService.Payments.Asaas.DomainModel;

namespace CYBEREL.Data
{
    /// <summary>
    /// The database of the gateway's local rows and the request tracking.
    /// </summary>
    public class AsaasDbContext : DbContext
    {
        public AsaasDbContext(DbContextOptions<AsaasDbContext> options)
            : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Listing an entity is what gives it a table; with no further setup, EF Core
            // conventions pick its key and columns.
            modelBuilder.Entity<RequestConfigTracking>();
            modelBuilder.Entity<AsaasAccount>();
            modelBuilder.Entity<AsaasBank>();
            modelBuilder.Entity<AsaasBankAccount>();
            modelBuilder.Entity<AsaasBill>();
            modelBuilder.Entity<AsaasCity>();
            modelBuilder.Entity<AsaasCreditBureauReport>();
            modelBuilder.Entity<AsaasCreditCard>();
            modelBuilder.Entity<AsaasCreditCardHolderInfo>();
            modelBuilder.Entity<AsaasCustomer>();
            modelBuilder.Entity<AsaasCustomerFiscalInfo>();
            modelBuilder.Entity<AsaasFinancialTransaction>();
            modelBuilder.Entity<AsaasInstallment>();
            modelBuilder.Entity<AsaasInvoice>();
            modelBuilder.Entity<AsaasNotification>();
            modelBuilder.Entity<AsaasPaymentDunning>();
            modelBuilder.Entity<AsaasPaymentNotification>();
            modelBuilder.Entity<AsaasReceivableAnticipation>();
            modelBuilder.Entity<AsaasTransfer>();
            modelBuilder.Entity<AsaasWebhook>();
            modelBuilder.Entity<AsaasPayment>(payment =>
            {
                // Owned types have no key of their own. By default their properties become columns
                // of the payment's table, so a charge's discount, interest and fine are stored and
                // loaded with it.
                payment.OwnsOne(x => x.Discount);
                payment.OwnsOne(x => x.Interest);
                payment.OwnsOne(x => x.Fine);
                // Split rows point back to their payment through AsaasPaymentId. WithOne() with no
                // argument declares that the split side has no navigation.
                payment.HasMany(x => x.Split).WithOne().HasForeignKey(x => x.AsaasPaymentId);
            });
            modelBuilder.Entity<AsaasSubscription>(subscription =>
            {
                subscription.OwnsOne(x => x.Discount);
                subscription.OwnsOne(x => x.Interest);
                subscription.OwnsOne(x => x.Fine);
            });
        }
    }
}
