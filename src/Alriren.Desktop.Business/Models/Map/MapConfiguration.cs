/*
 * Immutable record holding the zoom range and the tile size the map uses.
 */
namespace Alriren.Desktop.Business.Models.Map;

public record MapConfiguration
{
    #region Properties

    public int MaxZoom { get; init; }

    public int MinZoom { get; init; }

    public int TileSize { get; init; }

    #endregion
}
