/*
 * Fetches UsekStrany records filtered by a LokTyp id, with one GET on the UsekStrany path plus a
 * query string built by ServiceHelper.CreateQuery.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models.UsekStrany;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Business.QueryModels.UsekStrany;

namespace Alriren.Desktop.Services
{
    public class UsekStranyService : IUsekStranyService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "UsekStrany";

        public UsekStranyService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        /// <summary>
        /// No unfiltered overload exists here, so every call sends a LokTypId.
        /// </summary>
        public async Task<IEnumerable<UsekStranyModel>> GetManyUsekStrany(uint lokTypId)
        {
            string query = ServiceHelper.CreateQuery(new UsekStranyGetManyQuery() 
            {  
                LokTypId = lokTypId
            });

            // The query string is joined after the key, and the result is deserialized as a list
            // of UsekStranyModel.
            return await _alrirenApiClient.GetAsAsync<IEnumerable<UsekStranyModel>>(ServiceHelper.Join(_key, query));
        }
    }
}
