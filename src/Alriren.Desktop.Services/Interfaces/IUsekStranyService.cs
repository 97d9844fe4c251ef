/*
 * Fetches UsekStrany models for a single LokTyp id.
 */
using Alriren.Desktop.Business.Models.UsekStrany;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface IUsekStranyService
    {
        Task<IEnumerable<UsekStranyModel>> GetManyUsekStrany(uint lokTypId);
    }
}
