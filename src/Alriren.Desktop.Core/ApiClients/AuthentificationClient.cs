/*
 * Wraps the user-account endpoints under the Uzivatele route. Login and refresh post credentials
 * or a refresh token, and Store copies the returned tokens into the shared ITokenHandler before
 * mapping the response to AuthenticatedUser. Registration only posts the form. A failed call
 * throws from the API client before Store runs, which leaves the stored tokens unchanged.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Validation.Models;

namespace Alriren.Desktop.Core.ApiClients
{
    /// <summary>
    /// Přihlášení, registrace a obnovení tokenu přes API; získané tokeny ukládá do ITokenHandler
    /// </summary>
    public class AuthentificationClient : IAuthentificationClient
    {
        private const string _key = "Uzivatele";
        private readonly IAlrirenApiClient _apiClient;
        private readonly ITokenHandler _tokenHandler;

        public AuthentificationClient(IAlrirenApiClient apiClient, ITokenHandler tokenHandler)
        {
            _apiClient = apiClient;
            _tokenHandler = tokenHandler;
        }

        public async Task<AuthenticatedUser> AuthenticateAsync(string userName, string password)
        {
            return Store(await _apiClient.PostAsAsync<AuthenticateResponse>($"{_key}/prihlaseni", new { UserName = userName, Password = password }));
        }

        public async Task Register(UserRegistrationModel registrationModel)
        {
            await _apiClient.PostAsync($"{_key}/registrace", new
            {
                registrationModel.FirstName,
                registrationModel.LastName,
                registrationModel.Email,
                registrationModel.Password,
                registrationModel.ConfirmPassword
            });
        }

        public async Task<AuthenticatedUser> RefreshAccessToken(string refreshToken)
        {
            // The anonymous property name is serialized as written, so the JSON key is
            // "tokenValue".
            return Store(await _apiClient.PostAsAsync<AuthenticateResponse>($"{_key}/obnoveni-tokenu", new { tokenValue = refreshToken }));
        }

        private AuthenticatedUser Store(AuthenticateResponse response)
        {
            // Tokens are stored first, so any request made after this method returns carries the
            // new Bearer token; ObnovovaciToken becomes the refresh token.
            _tokenHandler.AccessToken = response.AccessToken;
            _tokenHandler.RefreshToken = response.ObnovovaciToken;
            return new AuthenticatedUser
            {
                Id = response.Id,
                UserName = response.UserName,
                Email = response.Email,
                Parametry = response.Parametry
            };
        }
    }
}
