/*
 * Downloads map tile PNGs over HTTP from osm_tiles/{z}/{x}/{y}.png and wraps each in a Tile with
 * its coordinates. The single-tile method is the base that the other methods call. A line request
 * starts one task per tile, awaits them together and sorts the results. A rectangle request
 * fetches one horizontal line per row, in sequence. Requests go through the HttpClient taken from
 * TileApiClient, not through IAlrirenApiClient.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Services.Interfaces;

namespace Alriren.Desktop.Services
{
    public class TileService : ITileService
    {
        /// <summary>
        /// Taken from TileApiClient in the constructor. The request paths are relative, so this
        /// client needs a base address.
        /// </summary>
        private readonly HttpClient _httpClient;

        public TileService(TileApiClient tileApiClient)
        {
            _httpClient = tileApiClient.apiClient;
        }

        public async Task<Tile?> GetTileAsync(int z, int x, int y)
        {
            var key = new Tuple<int, int, int>(z, x, y);

            return await GetTileAsync(key);
        }

        public async Task<Tile?> GetTileAsync(Tuple<int, int, int>? keyTuple)
        {
            // Null is rejected explicitly because the coordinates below are read from the tuple's
            // items.
            if (keyTuple == null)
                throw new ArgumentNullException(nameof(keyTuple));

            // The response is disposed when the method returns, after its body has been read into
            // the tile.
            using var response = await _httpClient.GetAsync($"osm_tiles/{keyTuple.Item1}/{keyTuple.Item2}/{keyTuple.Item3}.png");

            // A non-success status throws with only the reason phrase, so a missing tile fails the
            // call instead of returning null.
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var tileCoords = new TileCoordinates()
            {
                Z = keyTuple.Item1,
                X = keyTuple.Item2,
                Y = keyTuple.Item3
            };

            var tile = new Tile()
            {
                Coordinates = tileCoords,
                Data = await response.Content.ReadAsByteArrayAsync()
            };

            return tile;
        }

        public async Task<IEnumerable<Tile?>> GetTilesLineAsync(int zoom, int valueFrom, int amount, int pivot, TileSelectionMode mode = TileSelectionMode.Horizontal)
        {
            var tasks = new List<Task<Tile?>>();

            switch (mode)
            {
                case TileSelectionMode.Horizontal:
                    {
                        // Requests values from valueFrom to valueFrom+amount-1. For example,
                        // valueFrom 10, amount 3 and pivot 5 request x 10, 11 and 12 at y 5. An
                        // amount of zero or less adds no tasks.
                        for (var currentValue = valueFrom; currentValue < valueFrom + amount; currentValue++)
                        {
                            tasks.Add(GetTileAsync(zoom, currentValue, pivot));
                        }

                        break;
                    }
                case TileSelectionMode.Vertical:
                    {
                        for (var currentValue = valueFrom; currentValue < valueFrom + amount; currentValue++)
                        {
                            // In vertical mode the pivot becomes x and the running value becomes
                            // y.
                            tasks.Add(GetTileAsync(zoom, pivot, currentValue));
                        }

                        break;
                    }
                default:
                    {
                        // Thrown before any request starts, so no tiles are fetched for an unknown
                        // mode.
                        throw new InvalidOperationException($"{nameof(TileSelectionMode)} has unsupported value.");
                    }
            }

            // All requests of the line run concurrently. If any one throws, the awaited WhenAll
            // rethrows and none of the line's tiles are returned.
            var result = await Task.WhenAll(tasks);

            // Orders by X, then Y: ascending X for a horizontal line, ascending Y for a vertical
            // one.
            return new List<Tile>(result).OrderBy(a => a.Coordinates.X).ThenBy(a => a.Coordinates.Y);
        }

        public async Task<IEnumerable<Tile>?> GetTilesRectangleAsync(int zoom, int x, int y, int width, int height)
        {
            var result = new List<Tile>();

            // Rows are awaited one after another, so only one line's requests are in flight at a
            // time. For example, y 4 and height 2 fetch rows 4 and 5, each with width tiles
            // starting at x.
            for (var i = y; i < (y + height); i++)
            {
                result.AddRange(await GetTilesLineAsync(zoom, x, width, i, TileSelectionMode.Horizontal));
            }

            return result;
        }

        public async Task<Tile?> GetTileAsync(TileCoordinates coords)
        {
            // Unpacks the coordinates into the z, x, y overload, which builds the tuple key.
            return await GetTileAsync(coords.Z, coords.X, coords.Y);
        }

        public async Task<IEnumerable<Tile?>> GetTilesRectangleAsync(TileCoordinates leftTop, int width, int height)
        {
            // The left-top corner supplies zoom, x and y; width and height count tiles to the
            // right and downwards.
            return await GetTilesRectangleAsync(leftTop.Z, leftTop.X, leftTop.Y, width, height);
        }
    }
}
