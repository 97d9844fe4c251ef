/*
 * Loads Analyza records, either all or by LokTyp id, and the kriteria with selected variants for
 * an analyza and usek pair.
 */
using Alriren.Desktop.Business.Models.Analyzy;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface IAnalyzaService
    {
        Task<IEnumerable<AnalyzaModel>> GetAnalyzy();

        Task<AnalyzaUsekKriteriaModel> GetAnalyzaUsekKriteria(uint analyzaId, uint usekId);

        Task<IEnumerable<AnalyzaModel>> GetAnalyzy(uint lokTypId);
    }
}
