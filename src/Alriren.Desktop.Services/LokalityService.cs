/*
 * Lists Lokalita records from the Lokality path, either all of them or filtered by a LokTyp id.
 * The filter is passed as a query string built by ServiceHelper.CreateQuery and appended after the
 * key.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models.Lokality;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Business.QueryModels.Lokality;

namespace Alriren.Desktop.Services
{
    public class LokalityService : ILokalityService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "Lokality";

        public LokalityService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<IEnumerable<LokalitaModel>> GetLokality()
        {
            return await _alrirenApiClient.GetAsAsync<IEnumerable<LokalitaModel>>(_key);
        }

        /// <summary>
        /// Takes an int LokTypId, which goes unchanged into the query model, so negative values are
        /// not rejected here.
        /// </summary>
        public async Task<IEnumerable<LokalitaModel>> GetLokality(int lokTypId)
        {
            string query = ServiceHelper.CreateQuery(new LokalityGetManyQuery() 
            { 
                LokTypId = lokTypId 
            });

            // Same path as the unfiltered overload; only the appended query string narrows the
            // result.
            return await _alrirenApiClient.GetAsAsync<IEnumerable<LokalitaModel>>(ServiceHelper.Join(_key, query));
        }
    }
}
