using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using CYBEREL.Data.Core;
using CYBEREL.DomainService.Payments.Asaas;
using CYBEREL.DomainService.Payments.Asaas.BackgroundServices;
using CYBEREL.DomainService.Payments.Asaas.DomainModel;
using GatewayStandIn;

namespace Payments.Asaas.Tests
{
    /// <summary>
    /// Starts the stand-in gateway once on a free loopback port and points ASAAS_URL at it.
    /// </summary>
    public class GatewayFixture : IAsyncLifetime
    {
        private WebApplication _app;
        private readonly HttpClient _http = new();

        public string Url { get; private set; }

        public async Task InitializeAsync()
        {
            // Port 0 lets the OS pick a free port; the real address is known only after
            // StartAsync, which is why Url is read from Urls afterwards.
            _app = GatewayStandInApp.Create("http://127.0.0.1:0");
            await _app.StartAsync();
            Url = _app.Urls.First();
            // The variable is process-wide, so every test sharing this fixture sees the same
            // gateway address.
            Environment.SetEnvironmentVariable("ASAAS_URL", Url);
        }

        public async Task DisposeAsync()
        {
            await _app.StopAsync();
        }

        /// <summary>
        /// Stores a record in the gateway under a key, as the gateway's own side would.
        /// </summary>
        public async Task<JsonNode> Seed(string key, string path, object body)
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, Url + "/api/v3" + path) { Content = JsonContent.Create(body) };
            // The key header decides which account on the gateway side the seeded record belongs
            // to.
            request.Headers.Add("access_token", key);
            using var response = await _http.SendAsync(request);
            // A non-success status throws here, so a failed seed fails the test instead of parsing
            // an error body.
            response.EnsureSuccessStatusCode();
            return JsonNode.Parse(await response.Content.ReadAsStringAsync());
        }
    }

    [CollectionDefinition("gateway")]
    public class GatewayCollection : ICollectionFixture<GatewayFixture>
    {
    }

    /// <summary>
    /// A request as it left the client: its verb, address and account key.
    /// </summary>
    public record SentRequest(string Method, string Url, string Key);

    /// <summary>
    /// The library joined by its one registration method on a SQLite file of the test's own,
    /// with the requests it sends recorded and, when given, a signed-in user's claims.
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        /// <summary>
        /// A new Guid per host gives each test its own database file, so tests never share rows.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), $"asaas-test-{Guid.NewGuid():N}.db");
        private readonly ServiceProvider _provider;
        private readonly IServiceScope _scope;

        public TestHost(long? organizationId = null, long? userId = null)
        {
            var services = new ServiceCollection().AddAsaas($"Data Source={_file}");
            // The handler and the host share the Sent list, so each request through the
            // AsaasService client is appended before it is forwarded.
            services.AddHttpClient<AsaasService>().AddHttpMessageHandler(() => new Recorder(Sent));
            var claims = new List<Claim>();
            if (organizationId != null)
            {
                claims.Add(new Claim(ClaimTypes.GroupSid, organizationId.ToString()));
            }
            if (userId != null)
            {
                claims.Add(new Claim(ClaimTypes.Sid, userId.ToString()));
            }
            // ClaimsIdentity counts as authenticated only with a non-null authentication type, so
            // passing no ids yields an anonymous user.
            var context = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity(claims, claims.Count > 0 ? "test" : null)) };
            // A singleton accessor with one fixed context means every service resolved by this
            // host sees the same user.
            services.AddSingleton<IHttpContextAccessor>(new HttpContextAccessor { HttpContext = context });
            _provider = services.BuildServiceProvider();
            _provider.EnsureAsaasDatabase();
            // One scope for the host's lifetime, so scoped services returned by Get are the same
            // instance on every call.
            _scope = _provider.CreateScope();
        }

        public List<SentRequest> Sent { get; } = new();

        /// <summary>
        /// Throws when nothing has been sent yet.
        /// </summary>
        public SentRequest Last => Sent[^1];

        public AsaasService Service => Get<AsaasService>();

        public AsaasSyncService Sync => Get<AsaasSyncService>();

        public AsaasBackgroundSyncService Background => Get<AsaasBackgroundSyncService>();

        public T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

        public IRepository<T> Repo<T>() where T : class => Get<IRepository<T>>();

        public static string NewKey() => "key-" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Stores an account row with its gateway key, as an administrator does.
        /// </summary>
        public AsaasAccount AddAccount(long organizationId, string apiKey, long? userId = null, long? parentId = null, string cpfCnpj = null)
        {
            return Repo<AsaasAccount>().Insert(new AsaasAccount { OrganizationId = organizationId, ApiKey = apiKey, UserId = userId, AsaasParentAccountId = parentId, CpfCnpj = cpfCnpj });
        }

        public void Dispose()
        {
            _scope.Dispose();
            _provider.Dispose();
            // Pooled SQLite connections keep the file open; clearing the pools releases it so the
            // delete can succeed.
            SqliteConnection.ClearAllPools();
            File.Delete(_file);
        }

        private class Recorder : DelegatingHandler
        {
            private readonly List<SentRequest> _sent;

            public Recorder(List<SentRequest> sent)
            {
                _sent = sent;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // PathAndQuery leaves out scheme and port, so expected paths don't depend on the
                // fixture's port; GetValues throws if the header is missing.
                _sent.Add(new SentRequest(request.Method.Method, request.RequestUri.PathAndQuery, request.Headers.GetValues("access_token").FirstOrDefault()));
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
