/*
 * Lists Skupiny, either all or filtered by the isOfficial flag.
 */
using Alriren.Desktop.Business.Models.Skupiny;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface ISkupinyService
    {
        Task<IEnumerable<Skupina>> GetSkupiny();

        Task<IEnumerable<Skupina>> GetSkupiny(bool isOfficial);
    }
}
