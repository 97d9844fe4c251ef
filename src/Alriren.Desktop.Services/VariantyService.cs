/*
 * Reads data hanging under one variant of one criterion: its documents and its
 * RusiKriteriaVarianty record. Both paths start with the kriteria key and the criterion id, then
 * the varianty key and the variant id, and end with a resource segment.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models.Dokumenty;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Business.Models.RusiKriteriaVarianty;

namespace Alriren.Desktop.Services
{
    public class VariantyService : IVariantyService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "varianty";
        /// <summary>
        /// Parent segment placed before _key, so variants are always addressed under a criterion
        /// id.
        /// </summary>
        private const string _principalKey = "kriteria";

        public VariantyService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<IEnumerable<DokumentModel>> GetDokumentsAsync(uint kriteriumId, uint variantaId)
        {
            // Segments are joined as kriteria, kriteriumId, varianty, variantaId, dokumenty.
            return await _alrirenApiClient.GetAsAsync<IEnumerable<DokumentModel>>(ServiceHelper.Join(_principalKey, kriteriumId, _key, variantaId, "dokumenty"));
        }

        public async Task<RusiKriteriaVariantyModel> GetRusiKriteraVariantyAsync(uint kriteriumId, uint variantaId)
        {
            // Same prefix as the documents call; only the final rusi-kriteria-varianty segment
            // differs.
            return await _alrirenApiClient.GetAsAsync<RusiKriteriaVariantyModel>(ServiceHelper.Join(_principalKey, kriteriumId, _key, variantaId, "rusi-kriteria-varianty"));
        }
    }
}
