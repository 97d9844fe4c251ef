/*
 * For one kriterium and varianta pair, fetches its documents and its RusiKriteriaVarianty model
 * asynchronously.
 */
using Alriren.Desktop.Business.Models.Dokumenty;
using Alriren.Desktop.Business.Models.RusiKriteriaVarianty;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface IVariantyService
    {
        Task<IEnumerable<DokumentModel>> GetDokumentsAsync(uint kriteriumId, uint variantaId);

        Task<RusiKriteriaVariantyModel> GetRusiKriteraVariantyAsync(uint kriteriumId, uint variantaId);
    }
}
