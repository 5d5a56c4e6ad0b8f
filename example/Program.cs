/*
 * Runs the library end to end for one organization. It builds the services and the schema, sets a
 * signed-in request context, and makes sure an account row exists. It then creates a customer and
 * a PIX charge through the sync service, and reads the charges and the balance straight through
 * the gateway client. Finally it sends a customer with no document, catches the refusal and prints
 * the newest tracking row.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using CYBEREL.Data;
using CYBEREL.Data.Core;
using CYBEREL.DomainModel.Core.CustomExceptions;
using CYBEREL.DomainService.Payments.Asaas;
using CYBEREL.DomainService.Payments.Asaas.DomainModel;
using CYBEREL.Service.AppEnviroment;

// A short run of the library's calls. It does the host application's part first: a signed-in user
// carrying the organization (groupsid) and user (sid) claims, and the organization's account row
// with its gateway key (ASAAS_API_KEY), as an administrator stores it.
const long organizationId = 1;
var provider = new ServiceCollection().AddAsaas().BuildServiceProvider();
// This must run before any repository query, since a new SQLite file has no tables yet.
provider.EnsureAsaasDatabase();
provider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext
{
    User = new ClaimsPrincipal(new ClaimsIdentity(new[]
    {
        new Claim(ClaimTypes.GroupSid, organizationId.ToString()),
        new Claim(ClaimTypes.Sid, "1"),
    }, "example"))
};

// The database context, the repositories and the sync service are scoped, so everything resolved
// from this scope shares one context for the run.
using var scope = provider.CreateScope();
var services = scope.ServiceProvider;
var accounts = services.GetRequiredService<IRepository<AsaasAccount>>();
// Checking first keeps reruns against the same SQLite file from adding a second account row for
// the organization.
if (!accounts.Table.Any(x => x.OrganizationId == organizationId))
{
    // The key is read as required, so this throws InvalidOperationException when ASAAS_API_KEY is
    // unset or empty; that happens only while no row exists yet.
    accounts.Insert(new AsaasAccount
    {
        OrganizationId = organizationId,
        Name = "Example organization",
        ApiKey = AppEnviromentService.GetEnvironmentVariable<string>("ASAAS_API_KEY", "", true),
    });
}

var sync = services.GetRequiredService<AsaasSyncService>();
var asaas = services.GetRequiredService<AsaasService>();

var customer = await sync.CustomerCreate(new AsaasCustomer { OrganizationId = organizationId, Name = "Maria Silva", CpfCnpj = "24971563792" });
Console.WriteLine($"customer {customer.Name}: local {customer.Id}, gateway {customer.AsaasId}, {customer.EnumSyncStatus}");

// The charge names its customer by the gateway id, not the local Id.
var payment = await sync.PaymentCreate(new AsaasPayment { OrganizationId = organizationId, Customer = customer.AsaasId, BillingType = "PIX", Value = 150.75m, DueDate = DateTime.Today.AddDays(7), Description = "Monthly fee" });
Console.WriteLine($"charge: local {payment.Id}, gateway {payment.AsaasId}");

var charges = await asaas.PaymentSingleGetList(new PaymentListRequest { OrganizationId = organizationId, Customer = customer.AsaasId });
foreach (var charge in charges.Data)
{
    Console.WriteLine($"listed charge {charge.Id}: {charge.Value} {charge.Status}");
}

var balance = await asaas.GetCurrentBalance(new BaseAsaasRequest { OrganizationId = organizationId });
Console.WriteLine($"balance: {balance.TotalBalance}");

try
{
    await asaas.CustomerCreate(new CustomerCreateRequest { OrganizationId = organizationId, Name = "No document" });
}
catch (UserFriendlyException ex)
{
    // Sorting by Id descending picks the most recently inserted tracking row; First throws when
    // the table is empty.
    var tracking = services.GetRequiredService<IRepository<RequestConfigTracking>>().Table.OrderByDescending(x => x.Id).First();
    Console.WriteLine($"refused with {(int)ex.StatusCode}: {ex.Message}");
    Console.WriteLine($"tracked: {tracking.StatusCode} {tracking.RequestUrl} {tracking.Response}");
}
