using Microsoft.Extensions.Configuration;
using System.Net.Http;

namespace Alriren.Desktop.Core.ApiClients
{
    /// <summary>
    /// HTTP klient serveru mapových dlaždic (adresa z konfigurace "TileUrl")
    /// </summary>
    public class TileApiClient
    {
        public readonly HttpClient apiClient;

        public TileApiClient(IConfiguration configuration)
        {
            // A missing TileUrl throws at construction; tile paths resolve relative to this base.
            apiClient = new HttpClient { BaseAddress = new Uri(configuration["TileUrl"]!) };
        }
    }
}
