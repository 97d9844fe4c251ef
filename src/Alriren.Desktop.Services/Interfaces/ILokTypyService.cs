/*
 * Lists LokTyp models and, for one LokTyp id, the KriteriumModel entries requested by that id.
 */
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Business.Models.Kriteria;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface ILokTypyService
    {
        Task<IEnumerable<LokTypModel>> GetLokTypy();

        Task<IEnumerable<KriteriumModel>> GetKriteriaByLokTyp(uint lokTypId);
    }
}
