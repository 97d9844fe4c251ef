/*
 * Lists Skupina records from the Skupiny path, either all of them or filtered by whether they are
 * official. The flag is sent as the Oficialni field of a query model turned into a query string.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models.Skupiny;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Business.QueryModels.Skupiny;

namespace Alriren.Desktop.Services
{
    public class SkupinyService : ISkupinyService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "Skupiny";

        public SkupinyService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<IEnumerable<Skupina>> GetSkupiny()
        {
            return await _alrirenApiClient.GetAsAsync<IEnumerable<Skupina>>(_key);
        }
        /// <summary>
        /// The bool is always sent, so false asks for non-official groups and does not mean "no
        /// filter". Use the parameterless overload for everything.
        /// </summary>
        public async Task<IEnumerable<Skupina>> GetSkupiny(bool isOfficial)
        {
            string query = ServiceHelper.CreateQuery(new SkupinyGetManyQuery()
            {
                Oficialni = isOfficial
            });

            // The query string is joined after the key, so both overloads share the same path.
            return await _alrirenApiClient.GetAsAsync<IEnumerable<Skupina>>(ServiceHelper.Join(_key, query));
        }
    }
}
