/*
 * Keeps map tiles in a concurrent dictionary keyed by the coordinates' string form, together with
 * the UTC tick count at which each tile was added. A read builds a new Tile only while its entry
 * is at most one day old. An expired entry stays stored until AddAsync writes the same key again.
 * The internal constructor takes any TimeProvider, which lets expiry follow a controlled clock.
 */
using System.Collections.Concurrent;
using Alriren.Desktop.Business.Models;

namespace Alriren.Modules.Map.Cache;

/// <summary>
/// Cache mapových dlaždic v paměti; záznam starší než jeden den se považuje za chybějící
/// </summary>
public class TileCache : ITileCache
{
    private static readonly TimeSpan _validity = TimeSpan.FromDays(1);
    private readonly ConcurrentDictionary<string, CacheData> _data = new();
    private readonly TimeProvider _timeProvider;

    public TileCache() : this(TimeProvider.System)
    {
    }

    internal TileCache(TimeProvider timeProvider)
    {
        _timeProvider = timeProvider;
    }

    public Task<Tile?> GetTileAsync(TileCoordinates coordinates)
    {
        // The comparison uses <=, so an entry read exactly one day after it was added still
        // counts; one tick later it is treated as missing.
        if (_data.TryGetValue(coordinates.ToString(), out var cacheData)
            && _timeProvider.GetUtcNow().UtcTicks - cacheData.TimeStamp <= _validity.Ticks)
        {
            return Task.FromResult<Tile?>(new Tile { Coordinates = coordinates, Data = cacheData.Data });
        }
        return Task.FromResult<Tile?>(null);
    }

    public Task AddAsync(Tile tile)
    {
        _data[tile.Coordinates.ToString()] = new CacheData { Data = tile.Data, TimeStamp = _timeProvider.GetUtcNow().UtcTicks };
        return Task.CompletedTask;
    }
}
