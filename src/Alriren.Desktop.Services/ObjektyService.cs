/*
 * Lists Objekt records from the Objekty path, either all of them or only those of one Lokalita.
 * The filter goes through ServiceHelper.CreateQuery and is joined after the key.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models.Objekty;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Business.QueryModels.Objekty;

namespace Alriren.Desktop.Services
{
    public class ObjektyService : IObjektyService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "Objekty";

        public ObjektyService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<IEnumerable<ObjektModel>> GetObjekty()
        {
            return await _alrirenApiClient.GetAsAsync<IEnumerable<ObjektModel>>(_key);
        }
        /// <summary>
        /// Overload keyed by lokalitaId. Only the LokalitaId field of the query model is set, so no
        /// other filter is sent.
        /// </summary>
        public async Task<IEnumerable<ObjektModel>> GetObjekty(uint lokalitaId)
        {
            string query = ServiceHelper.CreateQuery(new ObjektyGetManyQuery()
            {
                LokalitaId = lokalitaId
            });

            // Uses the same GetAsAsync call as the unfiltered overload, with the query string as
            // the last path part.
            return await _alrirenApiClient.GetAsAsync<IEnumerable<ObjektModel>>(ServiceHelper.Join(_key, query));
        }
    }
}
