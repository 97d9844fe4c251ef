/*
 * Starts the stub server inside the test process on a free loopback port. It wires the program's
 * configuration, token holder, API client and authentication service to that server's address, and
 * signs in a seeded user unless told not to. Disposing stops the server.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Services.AuthenticationAuthorization;
using AlrirenApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;

namespace Alriren.Desktop.Tests;

/// <summary>
/// The API stand-in started in-process on a loopback port, with the program's real clients pointed at it.
/// </summary>
public sealed class Api : IAsyncDisposable
{
    public const string Tezar = "tezar@alriren.example";
    public const string Host = "host@alriren.example";
    public const string Password = "Heslo123";

    private readonly WebApplication _app;

    private Api(WebApplication app, string url)
    {
        _app = app;
        Configuration = TestConfiguration.Create(url);
        Client = new AlrirenApiClient(Configuration, Tokens);
        Authentication = new AuthenticationService(Client, new AuthentificationClient(Client, Tokens), Tokens);
    }

    public IConfiguration Configuration { get; }
    /// <summary>
    /// This is initialized before the constructor body runs, so the same TokenHandler instance is
    /// handed to the client, the authentication client and the service.
    /// </summary>
    public TokenHandler Tokens { get; } = new();
    public AlrirenApiClient Client { get; }
    public AuthenticationService Authentication { get; }

    public static async Task<Api> StartAsync(string? userName = Tezar)
    {
        // Port 0 lets the operating system pick a free port, so several servers can run at once;
        // app.Urls holds the real port only after StartAsync.
        var app = AlrirenApiServer.Create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning" });
        await app.StartAsync();
        var api = new Api(app, app.Urls.First() + "/");
        if (userName != null)
            await api.Authentication.Authenticate(userName, Password);
        return api;
    }

    public async ValueTask DisposeAsync() => await _app.DisposeAsync();
}
