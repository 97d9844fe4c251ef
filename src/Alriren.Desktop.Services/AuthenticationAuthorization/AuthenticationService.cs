/*
 * Wraps the authentication client and the API client behind IAuthenticationService. Sign-in,
 * registration and token refresh pass straight through to the authentication client and return its
 * result. Logout instead is a POST through the API client that carries the refresh token the token
 * handler currently holds.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces.AuthenticationAuthorization;
using Alriren.Desktop.Validation.Models;

namespace Alriren.Desktop.Services.AuthenticationAuthorization
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly IAlrirenApiClient _apiClient;
        private readonly IAuthentificationClient _authentificationClient;
        private readonly ITokenHandler _tokenHandler;
        /// <summary>
        /// Leading route segment for user endpoints; LogOut joins it with the logout segment.
        /// </summary>
        private readonly string _key = "Uzivatele";

        public AuthenticationService(IAlrirenApiClient apiClient, IAuthentificationClient authentificationClient,ITokenHandler tokenHandler)
        {
            _apiClient = apiClient;
            _authentificationClient = authentificationClient;
            _tokenHandler = tokenHandler;
        }

        public async Task<AuthenticatedUser> Authenticate(string userName, string password)
        {
            return await _authentificationClient.AuthenticateAsync(userName, password);
        }

        public async Task LogOut()
        {
            // ServiceHelper.Join with a single value returns just that value, so the request goes
            // to "Uzivatele/odhlaseni"; the body is an anonymous object whose only field is the
            // token handler's current refresh token.
            await _apiClient.PostAsync($"{_key}/{ServiceHelper.Join("odhlaseni")}", new
            {
                tokenValue = _tokenHandler.RefreshToken
            });
        }
          
        public async Task Register(UserRegistrationModel registrationModel)
        {
            await _authentificationClient.Register(registrationModel);
        }

        public async Task<AuthenticatedUser> RefreshAccessToken(string refreshToken)
        {
            return await _authentificationClient.RefreshAccessToken(refreshToken);
        }
    }
}
