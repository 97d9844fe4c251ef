/*
 * Checks the program's authentication and authorization services against a fresh stub server per
 * test. It covers sign-in with the right and a wrong password, registration followed by sign-in,
 * token refresh and sign-out, and permissions read from the token issued to each seeded user.
 * Because every test starts its own server, a registered user or a signed-out token does not carry
 * over to another test.
 */
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Services.AuthenticationAuthorization;
using Alriren.Desktop.Services;
using Alriren.Desktop.Validation.Models;
using System.Net;

namespace Alriren.Desktop.Tests;

public class AuthenticationTests
{
    [Fact]
    public async Task SignIn_GivesUserAndTokens_WrongPasswordIsBadRequest()
    {
        // No user is signed in at start, so the sign-in under test is the first one and the tokens
        // checked below come from it.
        await using var api = await Api.StartAsync(userName: null);

        var user = await api.Authentication.Authenticate(Api.Tezar, Api.Password);

        Assert.Equal(("Jana Těžařová", 1u, Api.Tezar), (user.UserName, user.Id, user.Email));
        Assert.False(string.IsNullOrEmpty(api.Tokens.AccessToken));
        Assert.False(string.IsNullOrEmpty(api.Tokens.RefreshToken));
        var error = await Assert.ThrowsAsync<HttpRequestException>(() => api.Authentication.Authenticate(Api.Tezar, "spatne"));
        Assert.Equal(HttpStatusCode.BadRequest, error.StatusCode);
    }

    [Fact]
    public async Task Registration_ThenSignInAsNewUser()
    {
        await using var api = await Api.StartAsync(userName: null);
        var model = new UserRegistrationModel { FirstName = "Eva", LastName = "Nová", Email = "eva@alriren.example", Password = "NoveHeslo1", ConfirmPassword = "NoveHeslo1" };

        await api.Authentication.Register(model);
        var user = await api.Authentication.Authenticate("eva@alriren.example", "NoveHeslo1");

        Assert.Equal("Eva Nová", user.UserName);
    }

    [Fact]
    public async Task RefreshedTokenWorks_SignOutForgetsIt()
    {
        await using var api = await Api.StartAsync();
        var oldAccessToken = api.Tokens.AccessToken;

        var user = await api.Authentication.RefreshAccessToken(api.Tokens.RefreshToken!);
        Assert.Equal(1u, user.Id);
        Assert.NotEqual(oldAccessToken, api.Tokens.AccessToken);
        Assert.NotEmpty(await new LokTypyService(api.Client).GetLokTypy());

        // Copied before LogOut so the same refresh token can be offered again afterwards, when a
        // 400 is expected.
        var refreshToken = api.Tokens.RefreshToken!;
        await api.Authentication.LogOut();
        var error = await Assert.ThrowsAsync<HttpRequestException>(() => api.Authentication.RefreshAccessToken(refreshToken));
        Assert.Equal(HttpStatusCode.BadRequest, error.StatusCode);
    }

    [Fact]
    public async Task Authorization_ReadsPermissionsFromIssuedToken()
    {
        // Two servers, each signed in as a different seeded user, so each token holder carries
        // only its own user's permissions.
        await using var tezar = await Api.StartAsync(Api.Tezar);
        await using var host = await Api.StartAsync(Api.Host);

        Assert.True(new AuthorizationService(tezar.Tokens).IsUserAuthorized(TypOpravneni.Tezar));
        Assert.True(new AuthorizationService(tezar.Tokens).IsUserAuthorized(TypOpravneni.Trvaly));
        Assert.False(new AuthorizationService(host.Tokens).IsUserAuthorized(TypOpravneni.Tezar));
    }
}
