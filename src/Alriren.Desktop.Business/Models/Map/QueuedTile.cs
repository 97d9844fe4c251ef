/*
 * Tile coordinates with a flag marking whether the queued tile has been processed.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class QueuedTile : TileCoordinates
{
    #region Properties

    public bool IsProcessed { get; set; }

    #endregion
}
