/*
 * Minimal IInsideMap and IInsideTile implementation: a tile position plus offsets.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class PointInMap : IInsideMap, IInsideTile
{
    #region Properties

    public TilePosition TilePosition { get; set; } = null!;

    public Offsets Offsets { get; set; } = null!;

    #endregion
}
