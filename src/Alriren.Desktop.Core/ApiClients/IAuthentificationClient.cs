/*
 * Account operations against the API. Login and token refresh both return an AuthenticatedUser,
 * while Register returns nothing, so registering alone yields no signed-in user.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Validation.Models;

namespace Alriren.Desktop.Core.ApiClients
{
    /// <summary>
    /// Přihlášení, registrace a obnovení přístupového tokenu
    /// </summary>
    public interface IAuthentificationClient
    {
        Task<AuthenticatedUser> AuthenticateAsync(string userName, string password);

        Task Register(UserRegistrationModel registrationModel);

        Task<AuthenticatedUser> RefreshAccessToken(string refreshToken);
    }
}
