/*
 * Reads, creates, validates and deletes Usek records on the Useky path of the API. The list
 * overloads differ only in which fields of UsekyGetManyQuery they set: LokTyp ids, a changes-since
 * date, both, or an Objekt id. ServiceHelper.CreateQuery turns that model into the query string
 * appended after the key. Each method is one request, with no local state.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Business.QueryModels.Useky;

namespace Alriren.Desktop.Services
{
    public class UsekyService : IUsekyService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "Useky";

        public UsekyService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<IEnumerable<UsekModel>> GetUseky()
        {
            return await _alrirenApiClient.GetAsAsync<IEnumerable<UsekModel>>(_key);
        }

        public async Task<IEnumerable<UsekModel>> GetUseky(IEnumerable<uint> lokTypIds)
        {
            // The ids are copied into an array for the query model, which enumerates the sequence
            // once, here.
            string query = ServiceHelper.CreateQuery(new UsekyGetManyQuery()
            {
                LokTypId = lokTypIds.ToArray()
            });

            return await _alrirenApiClient.GetAsAsync<IEnumerable<UsekModel>>(ServiceHelper.Join(_key, query));
        }

        public async Task<IEnumerable<UsekModel>> GetUseky(DateTime zmenyOdData)
        {
            // Only the date is set. How CreateQuery formats the DateTime decides its text in the
            // URL.
            string query = ServiceHelper.CreateQuery(new UsekyGetManyQuery()
            {
                ZmenyOdData = zmenyOdData
            });

            return await _alrirenApiClient.GetAsAsync<IEnumerable<UsekModel>>(ServiceHelper.Join(_key, query));
        }

        public async Task<IEnumerable<UsekModel>> GetUseky(DateTime zmenyOdData, IEnumerable<uint> lokTypIds)
        {
            // Both filters go into one query model, so the server receives them together in a
            // single request.
            string query = ServiceHelper.CreateQuery(new UsekyGetManyQuery()
            {
                ZmenyOdData = zmenyOdData,
                LokTypId = lokTypIds.ToArray() 
            });

            return await _alrirenApiClient.GetAsAsync<IEnumerable<UsekModel>>(ServiceHelper.Join(_key, query));
        }

        public async Task<UsekModel> CreateUsek(PostUsek postUsek)
        {
            // Posts the body to the base path and deserializes the response as a UsekModel.
            return await _alrirenApiClient.PostAsAsync<UsekModel>(_key, postUsek);
        }

        public async Task<CanCreateUsekModel> CanCreateUsek(double longitude, double latitude)
        {
            // Longitude comes first in the signature, but the fields are assigned by name, so the
            // arguments are mapped as Lat and Lon.
            string query = ServiceHelper.CreateQuery(new CanCreateUsekQuery()
            {
                Lat = latitude,
                Lon = longitude
            });
            // Segments are Useky, validace-zalozeni, then the query, so this check uses its own
            // sub-path rather than the list endpoint.
            return await _alrirenApiClient.GetAsAsync<CanCreateUsekModel>(ServiceHelper.Join(_key, "validace-zalozeni", query));
        }

        public async Task<IEnumerable<UsekModel>> GetUseky(uint objektId)
        {
            string query = ServiceHelper.CreateQuery(new UsekyGetManyQuery()
            {
                ObjektId = objektId
            });

            // This overload alone uses GetMultipleAsAsync with the element type, rather than
            // GetAsAsync with IEnumerable.
            return await _alrirenApiClient.GetMultipleAsAsync<UsekModel>(ServiceHelper.Join(_key, query));
        }

        public async Task DeleteUsek(uint usekId)
        {
            // The id is joined directly after the key. Nothing is returned, so failures surface
            // only as exceptions from the client.
            await _alrirenApiClient.DeleteAsync(ServiceHelper.Join(_key, usekId));
        }
    }
}
