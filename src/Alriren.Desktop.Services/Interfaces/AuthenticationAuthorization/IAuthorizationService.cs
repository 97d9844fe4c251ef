/*
 * Checks user authorization against a TypOpravneni value, Tezar or Trvaly.
 */
using Alriren.Desktop.Business.Enums;

namespace Alriren.Desktop.Services.Interfaces.AuthenticationAuthorization
{
    public interface IAuthorizationService
    {
        bool IsUserAuthorized(TypOpravneni typOpravneni);
    }
}
