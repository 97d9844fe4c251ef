/*
 * Checks TileCache lookups and expiry under a controllable clock, and that MapManager.GetTile
 * reads through that cache, fetching from the test server only when allowed and storing what it
 * fetches.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Services;
using Alriren.Modules.Map.Cache;
using Alriren.Modules.Map.Logic;

namespace Alriren.Desktop.Tests;

public class TileCacheTests
{
    /// <summary>
    /// Lets the test move time forward by hand so expiry is checked without waiting.
    /// </summary>
    private sealed class Clock : TimeProvider
    {
        public DateTimeOffset Now { get; set; } = DateTimeOffset.UtcNow;

        public override DateTimeOffset GetUtcNow() => Now;
    }

    [Fact]
    public async Task Cache_MissHitAndExpiryAfterADay()
    {
        var clock = new Clock();
        var cache = new TileCache(clock);
        var coordinates = new TileCoordinates { X = 68, Y = 42, Z = 7 };

        Assert.Null(await cache.GetTileAsync(coordinates));
        await cache.AddAsync(new Tile { Coordinates = coordinates, Data = new byte[] { 1, 2 } });
        clock.Now += TimeSpan.FromHours(23);
        // A new but equal coordinates object hits, so entries are keyed by value; swapping X and Y
        // misses. At 23 hours the entry holds; at 25 it is gone.
        Assert.Equal(new byte[] { 1, 2 }, (await cache.GetTileAsync(new TileCoordinates { X = 68, Y = 42, Z = 7 }))!.Data);
        Assert.Null(await cache.GetTileAsync(new TileCoordinates { X = 42, Y = 68, Z = 7 }));
        clock.Now += TimeSpan.FromHours(2);
        Assert.Null(await cache.GetTileAsync(coordinates));
    }

    [Fact]
    public async Task MapManagerGetTile_OnlyCachedGivesNothingUntilFetched()
    {
        await using var api = await Api.StartAsync(userName: null);
        var cache = new TileCache();
        var mapManager = new MapManager(api.Configuration, new TileService(new TileApiClient(api.Configuration)), cache, null, null, null);
        var coordinates = new TileCoordinates { X = 69, Y = 43, Z = 7 };

        Assert.Null(await mapManager.GetTile(coordinates, onlyCached: true));
        var fetched = await mapManager.GetTile(coordinates);
        Assert.Equal(0x89, fetched.Data[0]);
        // The cache holds the very array that was fetched, not a copy.
        Assert.Same(fetched.Data, (await cache.GetTileAsync(coordinates))!.Data);
        Assert.Equal(4, (await mapManager.GetTilesRectangleAsync(new TileCoordinates { X = 68, Y = 42, Z = 7 }, 2, 2)).Count());
    }
}
