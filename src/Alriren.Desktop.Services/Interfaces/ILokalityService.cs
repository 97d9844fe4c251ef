/*
 * Lists Lokality, either all or by LokTyp id, which is an int here rather than a uint.
 */
using Alriren.Desktop.Business.Models.Lokality;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface ILokalityService
    {
        Task<IEnumerable<LokalitaModel>> GetLokality();

        Task<IEnumerable<LokalitaModel>> GetLokality(int lokTypId);
    }
}
