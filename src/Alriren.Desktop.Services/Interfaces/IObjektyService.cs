/*
 * Lists Objekty, either all of them or those for one lokalita id.
 */
using Alriren.Desktop.Business.Models.Objekty;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface IObjektyService
    {
        Task<IEnumerable<ObjektModel>> GetObjekty();

        Task<IEnumerable<ObjektModel>> GetObjekty(uint lokalitaId);
    }
}
