// Stand-in for the payment gateway (REST API v3) for local runs and tests; it is not the real gateway.

namespace GatewayStandIn;

/// <summary>
/// Builds the stand-in gateway app; tests use it to start the app in their own process.
/// </summary>
public static class GatewayStandInApp
{
    /// <summary>
    /// Builds the app to listen on the given address, such as "http://127.0.0.1:0". After
    /// StartAsync, app.Urls holds the address it is bound to, with the real port.
    /// </summary>
    public static WebApplication Create(string url)
    {
        return Build(Array.Empty<string>(), url);
    }

    /// <summary>
    /// Builds the app from command-line arguments (such as --urls) and, when given, a listen address.
    /// </summary>
    internal static WebApplication Build(string[] args, string url)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        if (!string.IsNullOrEmpty(url))
        {
            builder.WebHost.UseUrls(url);
        }
        var app = builder.Build();
        var handler = new GatewayHandler();
        app.Map("/api/v3/{**path}", handler.HandleAsync);
        return app;
    }
}

/// <summary>
/// Command-line start: dotnet run --project stubs/GatewayStandIn --urls http://127.0.0.1:5080
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        var app = GatewayStandInApp.Build(args, null);
        app.Start();
        Console.WriteLine("Gateway stand-in listening on " + string.Join(", ", app.Urls));
        app.WaitForShutdown();
    }
}
