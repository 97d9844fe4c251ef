/*
 * Tile position plus offsets, without implementing the map or tile interfaces.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class PositionInMap
{
    #region Properties

    public TilePosition TilePosition { get; set; } = null!;

    public Offsets Offsets { get; set; } = null!;

    #endregion
}
