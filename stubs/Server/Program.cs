// Stand-in for the app's web services (agent, partner, client, payment, vault) as one local
// server. This file hosts it: as its own process (`dotnet run --project stubs/Server`, default
// http://localhost:5080, `--urls` to change it) or inside a test through ServerStandIn.Start.
using System.Text.Json;
using LanriZo.Server.Models;

namespace LanriZo.Server;

public static class ServerStandIn
{
    public const string DefaultUrl = "http://localhost:5080";

    /// <summary>
    /// Builds the app with every route. Resets Store.Current to the seed. url null means
    /// "--urls"/ASPNETCORE_URLS if given, else DefaultUrl. log false keeps it silent.
    /// </summary>
    public static WebApplication Build(string[] args = null, string url = null, bool log = true)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args ?? Array.Empty<string>(),
            ContentRootPath = AppContext.BaseDirectory,
        });
        builder.WebHost.UseUrls(url ?? builder.Configuration["urls"] ?? DefaultUrl);
        if (log) builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        else builder.Logging.ClearProviders();
        builder.Services.ConfigureHttpJsonOptions(o =>
        {
            o.SerializerOptions.PropertyNamingPolicy = null;
            o.SerializerOptions.PropertyNameCaseInsensitive = true;
        });

        var app = builder.Build();
        Store.Reset();

        var gate = new SemaphoreSlim(1, 1);   // one request at a time: the store is plain lists
        app.Use(async (ctx, next) =>
        {
            await gate.WaitAsync();
            try
            {
                // The app signs every /api call ("Basic KEY:SIGNATURE:DATE"); the stand-in only
                // requires the header to be there and does not check the signature.
                if (ctx.Request.Path.StartsWithSegments("/api") && string.IsNullOrEmpty(ctx.Request.Headers.Authorization))
                    ctx.Response.StatusCode = StatusCodes.Status401Unauthorized;
                else
                    await next();
            }
            finally
            {
                gate.Release();
                if (log) Console.WriteLine($"{ctx.Request.Method} {ctx.Request.Path}{ctx.Request.QueryString} -> {ctx.Response.StatusCode}");
            }
        });

        AgentService.Map(app);
        PartnerService.Map(app);
        ClientService.Map(app);
        PaymentService.Map(app);
        VaultService.Map(app);
        return app;
    }

    /// <summary>Builds and starts a quiet server; the caller stops it with StopAsync.</summary>
    public static WebApplication Start(string url = DefaultUrl, bool log = false)
    {
        var app = Build(url: url, log: log);
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }
}

/// <summary>Reply helpers: the RequestResult envelope and bare JSON, both PascalCase.</summary>
static class Api
{
    public static IResult Ok<T>(T body, string message = null) =>
        Results.Json(new RequestResult<T> { State = "Success", Body = body, Message = message }, Store.Json);

    public static IResult Fail<T>(string message, string sourceField = null, int status = 200) =>
        Results.Json(new RequestResult<T> { State = "Error", Message = message, SourceField = sourceField }, Store.Json, statusCode: status);

    public static IResult Bare(object body) => Results.Json(body, Store.Json);

    public static IResult Malformed() => Fail<object>("Malformed request body", status: 400);

    /// <summary>Reads the JSON body whatever its content type; null when it is missing or bad.</summary>
    public static async Task<T> Read<T>(HttpRequest req) where T : class
    {
        try { return await JsonSerializer.DeserializeAsync<T>(req.Body, Store.Json); }
        catch (JsonException) { return null; }
    }
}

static class Program
{
    static void Main(string[] args) => ServerStandIn.Build(args).Run();
}
