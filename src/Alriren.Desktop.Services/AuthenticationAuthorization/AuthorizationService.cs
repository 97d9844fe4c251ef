/*
 * Answers permission checks by reading the claims of the JWT access token held by the token
 * handler.
 */
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Services.Interfaces.AuthenticationAuthorization;
using System.IdentityModel.Tokens.Jwt;

namespace Alriren.Desktop.Services.AuthenticationAuthorization
{
    public class AuthorizationService : IAuthorizationService
    {
        private readonly ITokenHandler _tokenHandler;
        private const string _type = "Opravneni";

        public AuthorizationService(ITokenHandler tokenHandler)
        {
            _tokenHandler = tokenHandler;
        }
              
        public bool IsUserAuthorized(TypOpravneni typOpravneni)
        {
            int opravneni = (int)typOpravneni;
            JwtSecurityTokenHandler tokenhandler = new();

            // True when any "Opravneni" claim holds the enum's numeric value, e.g. value 3 matches
            // a claim "3"; claims of other types are never parsed, but a non-numeric "Opravneni"
            // value makes Int32.Parse throw.
            return tokenhandler.ReadJwtToken(_tokenHandler.AccessToken).Claims.Any(s => s.Type == _type && Int32.Parse(s.Value) == opravneni);
        }
    }
}
