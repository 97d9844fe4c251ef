using Alriren.Desktop.Business.Models;

namespace Alriren.Modules.Map.Cache;

/// <summary>
/// Cache mapových dlaždic
/// </summary>
public interface ITileCache
{
    /// <summary>
    /// Dlaždice z cache, nebo null, pokud v ní není nebo je starší než jeden den
    /// </summary>
    Task<Tile?> GetTileAsync(TileCoordinates coordinates);

    /// <summary>
    /// Stores the tile so later GetTileAsync calls for its coordinates can return it.
    /// </summary>
    Task AddAsync(Tile tile);
}
