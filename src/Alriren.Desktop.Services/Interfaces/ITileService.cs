/*
 * Declares tile fetching by a single key, along a line, or over a rectangle; TileSelectionMode
 * picks whether a line runs horizontally, which is the default, or vertically.
 */
using Alriren.Desktop.Business.Models;

namespace Alriren.Desktop.Services.Interfaces
{
    public enum TileSelectionMode
    {
        Horizontal,
        Vertical
    }

    public interface ITileService
    {
        Task<Tile?> GetTileAsync(int z, int x, int y);

        Task<Tile?> GetTileAsync(Tuple<int, int, int>? keyTuple);

        Task<IEnumerable<Tile?>> GetTilesLineAsync(int zoom, int valueFrom, int amount, int pivot, TileSelectionMode mode = TileSelectionMode.Horizontal);

        /// <summary>
        /// This overload returns a nullable sequence, while the TileCoordinates overload returns a
        /// sequence of nullable tiles.
        /// </summary>
        Task<IEnumerable<Tile>?> GetTilesRectangleAsync(int zoom, int x, int y, int width, int height);

        Task<Tile?> GetTileAsync(TileCoordinates coords);

        Task<IEnumerable<Tile?>> GetTilesRectangleAsync(TileCoordinates leftTop, int width, int height);
    }
}
