/*
 * Retrieves the whole Kriteria collection with a single GET and returns it as deserialized by the
 * client.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models.Kriteria;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;

namespace Alriren.Desktop.Services
{
    public class KriteriaService : IKriteriaService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "Kriteria";

        public KriteriaService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<IEnumerable<KriteriumModel>> GetKriteria()
        {
            // Takes no parameters, so no filtering happens on either side of this call.
            return await _alrirenApiClient.GetAsAsync<IEnumerable<KriteriumModel>>(_key);
        }
    }
}
