/*
 * Wraps the Alriren API client for analysis (analyzy) data. Each method joins a relative path from
 * the "analyzy" key, sometimes adding ids or a query string from ServiceHelper.CreateQuery. It
 * returns what the client deserializes, with no caching or post-processing.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Business.QueryModels.Analyzy;

namespace Alriren.Desktop.Services
{
    public class AnalyzaService : IAnalyzaService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        /// <summary>
        /// Path segment that every request in this service starts with.
        /// </summary>
        private const string _key = "analyzy";

        public AnalyzaService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<IEnumerable<AnalyzaModel>> GetAnalyzy()
        {
            return await _alrirenApiClient.GetAsAsync<IEnumerable<AnalyzaModel>>(_key);
        }

        public async Task<AnalyzaUsekKriteriaModel> GetAnalyzaUsekKriteria(uint analyzaId, uint usekId)
        {
            // Segments are joined in the order analyzy, analyzaId, usek, usekId, kriteria, so both
            // ids are needed to address one criteria set.
            return await _alrirenApiClient.GetAsAsync<AnalyzaUsekKriteriaModel>(ServiceHelper.Join(_key, analyzaId, "usek", usekId, "kriteria"));
        }

        public async Task<IEnumerable<AnalyzaModel>> GetAnalyzy(uint lokTypId)
        {
            // Only the LokTypId filter is set, and the resulting query string is joined after the
            // key.
            string query = ServiceHelper.CreateQuery(new AnalyzyGetManyQuery() 
            { 
                LokTypId = lokTypId 
            });

            return await _alrirenApiClient.GetAsAsync<IEnumerable<AnalyzaModel>>(ServiceHelper.Join(_key, query));
        }
    }
}
