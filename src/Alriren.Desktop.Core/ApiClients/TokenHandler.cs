/*
 * Plain settable holder of both tokens; nothing here validates or persists them.
 */
namespace Alriren.Desktop.Core.ApiClients
{
    public class TokenHandler : ITokenHandler
    {
        public string? AccessToken { get; set; }

        public string? RefreshToken { get; set; }
    }
}
