/*
 * Reads LokTyp records from the LokTypy path, and separately reads the criteria attached to one
 * LokTyp. Each method is a single GET through the API client.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Business.Models.Kriteria;

namespace Alriren.Desktop.Services
{
    public class LokTypyService : ILokTypyService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "LokTypy";

        public LokTypyService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<IEnumerable<LokTypModel>> GetLokTypy()
        {
            return await _alrirenApiClient.GetAsAsync<IEnumerable<LokTypModel>>(_key);
        }

        public async Task<IEnumerable<KriteriumModel>> GetKriteriaByLokTyp(uint lokTypId)
        {
            // Unlike GetLokTypy, this path does not start with _key. It is joined from lokTyp, the
            // id and kriteria, and is read as KriteriumModel items.
            return await _alrirenApiClient.GetAsAsync<IEnumerable<KriteriumModel>>(ServiceHelper.Join("lokTyp", lokTypId, "kriteria"));
        }
    }
}
