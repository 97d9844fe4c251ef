/*
 * Fetches the Konfigurace entries with one GET on the Konfigurace path and returns the
 * deserialized list as is.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;

namespace Alriren.Desktop.Services
{
    public class ConfigurationService : IConfigurationService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "Konfigurace";

        public ConfigurationService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<IEnumerable<Konfigurace>> GetConfiguration()
        {
            // Nothing is cached here, so each call is a new request to the API.
            return await _alrirenApiClient.GetAsAsync<IEnumerable<Konfigurace>>(_key);
        }
    }
}
