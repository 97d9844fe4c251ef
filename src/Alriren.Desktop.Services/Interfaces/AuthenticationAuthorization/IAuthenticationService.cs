/*
 * Service-level login, logout, registration and token refresh; login and refresh both return an
 * AuthenticatedUser.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Validation.Models;

namespace Alriren.Desktop.Services.Interfaces.AuthenticationAuthorization
{
    public interface IAuthenticationService
    {
        Task<AuthenticatedUser> Authenticate(string userName, string password);

        Task LogOut();

        Task Register(UserRegistrationModel registrationModel);

        Task<AuthenticatedUser> RefreshAccessToken(string refreshToken);
    }
}
