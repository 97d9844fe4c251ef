/*
 * Fetches all KriteriumModel entries asynchronously in a single call.
 */
using Alriren.Desktop.Business.Models.Kriteria;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface IKriteriaService
    {
        Task<IEnumerable<KriteriumModel>> GetKriteria();
    }
}
