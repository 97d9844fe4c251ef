/*
 * Queries Skajon data: the Skajon at a longitude and latitude point, a testing variant that also
 * takes tile offsets and a tile position, all Skajons, and the polygons for one Skajon id.
 */
using Alriren.Desktop.Business;
using Alriren.Desktop.Business.Models;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface ISkajonyService
    {
        Task<Skajon> GetSkajonOnPoint(double lon, double lat);

        Task<SkajonTestPointInfo> GetSkajonOnPointTesting(double lon, double lat, Offsets offsets, TilePosition tilePosition);

        Task<IEnumerable<Skajon>> GetSkajons();

        Task<IEnumerable<SkajonPolygon>> GetSkajonPolygons(int skajonId);
    }
}
