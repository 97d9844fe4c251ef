/*
 * Maps each evaluation operation onto a REST call through the shared API client, all under the
 * "vyhodnoceni" route: creating, updating, locking and deleting evaluations, saving and reading
 * answers, computing the result, handling photos and fetching the report. The service keeps no
 * state besides the client and the route prefix. Filtered reads fill an object of a query model,
 * turn it into a query string with ServiceHelper.CreateQuery and append it to the route. The
 * GetLastVyhodnoceni overloads all funnel into one private method that leaves filters not supplied
 * as null.
 */
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Business.QueryModels.Vyhodnoceni;
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using System.Net.Http.Headers;

namespace Alriren.Desktop.Services
{
    public class VyhodnoceniService : IVyhodnoceniService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        /// <summary>
        /// Route prefix shared by every endpoint of this service.
        /// </summary>
        private const string _key = "vyhodnoceni";
        public VyhodnoceniService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        /// <inheritdoc/>
        public async Task<VyhodnoceniPostResponse> CreateVyhodnoceni(PostVyhodnoceni vyhodnoceni)
        {
            return await _alrirenApiClient.PostAsAsync<VyhodnoceniPostResponse>(_key, vyhodnoceni);
        }

        public async Task<VyhodnoceniVysledek> CalculateResult(uint vyhodnoceniId)
        {
            // The result endpoint is posted with a null body; the id in the route is the only
            // input sent.
            return await _alrirenApiClient.PostAsAsync<VyhodnoceniVysledek>($"{_key}/{vyhodnoceniId}/vysledek", null);
        }

        /// <inheritdoc/>
        public async Task SaveOdpovedi(uint vyhodnoceniId, VybraneVarianty vybraneVarianty)
        {
            await _alrirenApiClient.PostAsync($"{_key}/{vyhodnoceniId}/odpovedi", vybraneVarianty);
        }

        public async Task<IEnumerable<OdpovedModel>> GetOdpovedi(uint vyhodnoceniId)
        {
            return await _alrirenApiClient.GetAsAsync<IEnumerable<OdpovedModel>>($"{_key}/{vyhodnoceniId}/odpovedi");
        }

        /// <inheritdoc/>
        public async Task<VyhodnoceniModel> GetLastVyhodnoceni()
        {
            // Passing null for every filter lets CreateQuery skip them, so only properties of the
            // query model that still have a value reach the URL.
            return await GetLastVyhodnoceniInternal(null, null,null);
        }

        /// <inheritdoc/>
        public async Task<VyhodnoceniModel> GetLastVyhodnoceni(uint usekId)
        {
            return await GetLastVyhodnoceniInternal(usekId,null, null);
        }

        /// <inheritdoc/>
        public async Task<VyhodnoceniModel> GetLastVyhodnoceni(bool isPasport)
        {
            return await GetLastVyhodnoceniInternal(null, isPasport,null);
        }

        /// <inheritdoc/>
        public async Task<VyhodnoceniModel> GetLastVyhodnoceni(uint usekId, bool isPasport)
        {
            return await GetLastVyhodnoceniInternal(usekId, isPasport,null);
        }

        /// <inheritdoc/>
        public async Task<VyhodnoceniModel> GetLastVyhodnoceni(uint usekId, bool isPasport, Uzamceno uzamceno)
        {
            // The enum is sent as its underlying integer value.
            return await GetLastVyhodnoceniInternal(usekId,isPasport, (int)uzamceno);
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<VyhodnoceniModel>> GetVyhodnoceni(uint usekId)
        {
            // CreateQuery emits name=value pairs joined by &, writes each array element as its own
            // pair under the same name and skips null properties; with invariant culture, UsekId 5
            // becomes "UsekId=5". The result starts with "?" and is appended after a slash, giving
            // "vyhodnoceni/?…".
            var query = ServiceHelper.CreateQuery(new VyhodnoceniGetManyQuery()
            {
                UsekId = usekId
            });

            return await _alrirenApiClient.GetAsAsync<IEnumerable<VyhodnoceniModel>>($"{_key}/{query}");
        }

        public async Task<IEnumerable<VyhodnoceniModel>> GetVyhodnoceni(uint usekId, uint userId)
        {
            var query = ServiceHelper.CreateQuery(new VyhodnoceniGetManyQuery()
            {
                UsekId = usekId,
                UzivatelId = userId
            });

            return await _alrirenApiClient.GetAsAsync<IEnumerable<VyhodnoceniModel>>($"{_key}/{query}");
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<VyhodnoceniModel>> GetVyhodnoceni(uint usekId,bool isPassport, Uzamceno uzamceno)
        {
            // Booleans format as True or False, so Pasport set to true yields "Pasport=True" in
            // the query.
            var query = ServiceHelper.CreateQuery(new VyhodnoceniGetManyQuery()
            {
                UsekId = usekId,
                Pasport = isPassport,
                Uzamceno = (int)uzamceno
            });

            return await _alrirenApiClient.GetMultipleAsAsync<VyhodnoceniModel>($"{_key}/{query}");
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<VyhodnoceniModel>> GetVyhodnoceni(uint usekId,uint uzivatelId, bool isPassport, Uzamceno uzamceno)
        {
            var query = ServiceHelper.CreateQuery(new VyhodnoceniGetManyQuery()
            {
                UsekId = usekId,
                Pasport = isPassport,
                Uzamceno = (int)uzamceno,
                UzivatelId = uzivatelId
            });

            return await _alrirenApiClient.GetMultipleAsAsync<VyhodnoceniModel>($"{_key}/{query}");
        }

        /// <inheritdoc/>
        public async Task UpdateVyhodnoceni(uint vyhodnoceniId, VyhodnoceniPut vyhodnoceniPut)
        {
            await _alrirenApiClient.PutAsync($"{_key}/{vyhodnoceniId}", vyhodnoceniPut);
        }

        /// <inheritdoc/>
        public async Task UpdateVyhodnoceniUzamceno(uint vyhodnoceniId, VyhodnoceniPutUzamceno vyhodnoceniPutUzamceno)
        {
            await _alrirenApiClient.PutAsync($"{_key}/{vyhodnoceniId}/uzamceno", vyhodnoceniPutUzamceno);
        }

        public async Task<VyhodnoceniUploadFotoResponse> UploadFoto(uint vyhodnoceniId, byte[] data)
        {
            // The photo is sent as a multipart form with one part named "formFile" under the fixed
            // file name "fileName.jpg", labelled image/jpeg whatever bytes are passed.
            var content = new MultipartFormDataContent();
            var image = new ByteArrayContent(data);
            image.Headers.Add("Content-Type", "image/jpeg");
            content.Add(image, "formFile", "fileName.jpg");

            return await _alrirenApiClient.PostMultiPartData<VyhodnoceniUploadFotoResponse>($"{_key}/{vyhodnoceniId}/upload-foto", content);
        }

        public async Task DeleteFoto(uint vyhodnoceniId, uint fotoId)
        {
            await _alrirenApiClient.DeleteAsync($"{_key}/{vyhodnoceniId}/foto/{fotoId}");
        }

        public async Task DeleteVyhodnoceni(uint vyhodnoceniId)
        {
            await _alrirenApiClient.DeleteAsync($"{_key}/{vyhodnoceniId}");
        }

        public async Task<IEnumerable<VyhodnoceniFoto>> GetFotoInfo(uint vyhodnoceniId)
        {
            return await _alrirenApiClient.GetAsAsync<IEnumerable<VyhodnoceniFoto>>($"{_key}/{vyhodnoceniId}/foto-info");
        }

        public async Task ChangeFotoOrder(uint vyhodnoceniId, IEnumerable<VyhodnoceniFoto> fotos)
        {
            // Sends the given photo list as the body of a single PUT to the reorder route of the
            // evaluation.
            await _alrirenApiClient.PutAsync($"{_key}/{vyhodnoceniId}/foto/zmena-poradi", fotos);
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<string>> GenerateSestavu(uint vyhodnoceniId)
        {
            // Reads the report route of the evaluation as a sequence of strings.
            return await _alrirenApiClient.GetMultipleAsAsync<string>($"{_key}/{vyhodnoceniId}/sestava");
        }

        /// <summary>
        /// Nullable parameters mirror the optional filters: a null value is dropped from the query,
        /// so GetLastVyhodnoceni(4, true) yields a query holding UsekId=4 and Pasport=True but no
        /// Uzamceno pair, in whatever order reflection lists the properties.
        /// </summary>
        private async Task<VyhodnoceniModel> GetLastVyhodnoceniInternal( uint? usekId, bool? isPasport, int? uzamceno)
        {
            var query = ServiceHelper.CreateQuery(new VyhodnoceniGetPosledniQuery()
            {
                Pasport = isPasport,
                UsekId = usekId,
                Uzamceno = uzamceno
            });

            // If no property has a value, CreateQuery strips its own "?" and the request goes to
            // "vyhodnoceni/posledni/".
            return await _alrirenApiClient.GetAsAsync<VyhodnoceniModel>($"{_key}/posledni/{query}");
        }
    }
}
