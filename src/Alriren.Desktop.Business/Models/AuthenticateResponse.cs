/*
 * JSON-mapped data with a token, user fields and further strings; Newtonsoft reads the keys
 * "token" and "zobrazJmeno" into AccessToken and UserName, and the other properties under their
 * own names.
 */
using Newtonsoft.Json;

namespace Alriren.Desktop.Business.Models
{
    public class AuthenticateResponse
    {
        [JsonProperty("token")]
        public string? AccessToken { get; set; }

        [JsonProperty("zobrazJmeno")]
        public string? UserName { get; set; }

        public uint Id { get; set; }

        public string? Email { get; set; }

        public string? Parametry { get; set; }

        public string? ObnovovaciToken { get; set; }
    }
}
