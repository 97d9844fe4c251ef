/*
 * Reads, creates and deletes Usek records. GetUseky overloads filter by LokTyp ids, by changes
 * since a date, by both, or by objekt id, and CanCreateUsek takes a longitude and latitude.
 */
using Alriren.Desktop.Business.Models.Useky;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface IUsekyService
    {
        Task<IEnumerable<UsekModel>> GetUseky();

        Task<IEnumerable<UsekModel>> GetUseky(IEnumerable<uint> lokTypIds);

        Task<IEnumerable<UsekModel>> GetUseky(DateTime zmenyOdData);

        Task<IEnumerable<UsekModel>> GetUseky(DateTime zmenyOdData, IEnumerable<uint> lokTypIds);

        Task<UsekModel> CreateUsek(PostUsek postUsek);

        Task<CanCreateUsekModel> CanCreateUsek(double longitude, double latitude);

        Task<IEnumerable<UsekModel>> GetUseky(uint objektId);

        Task DeleteUsek(uint usekId);
    }
}
