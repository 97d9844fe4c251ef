/*
 * Checks MapManager's coordinate math from configuration alone: a point taken to tile plus in-tile
 * offset and back must hold to nine decimals at zooms 7, 12 and 18, and the edges at zoom 7 must
 * land on fixed tiles.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Modules.Map.Logic;

namespace Alriren.Desktop.Tests;

public class MapManagerTests
{
    private readonly MapManager _mapManager = new(TestConfiguration.Create(), null, null, null, null, null);

    [Fact]
    public void PointSurvivesConversionToPixelsAndBack()
    {
        foreach (var zoom in new[] { 7, 12, 18 })
        {
            // Coordinates takes latitude first, as the asserts show.
            var pixels = _mapManager.LonLatToPixels(new Coordinates(49.19512, 16.60796), zoom);

            var back = _mapManager.PixelsToLonLat(pixels.TilePosition.X, pixels.TilePosition.Y, zoom, pixels.Offsets.X, pixels.Offsets.Y);

            Assert.Equal(49.19512, back.Latitude, 9);
            Assert.Equal(16.60796, back.Longitude, 9);
        }
    }

    [Fact]
    public void StateBordersBecomeTileLines()
    {
        var lines = _mapManager.ReloadEdgeLines(7);

        // Offsets are rounded to four places so the tuples compare exactly.
        Assert.Equal((68, 76.4587), (lines.West.Tile, Math.Round(lines.West.Offset, 4)));
        Assert.Equal((70, 180.6791), (lines.East.Tile, Math.Round(lines.East.Offset, 4)));
        Assert.Equal((42, 209.3059), (lines.North.Tile, Math.Round(lines.North.Offset, 4)));
        Assert.Equal((44, 51.4095), (lines.South.Tile, Math.Round(lines.South.Offset, 4)));
    }
}
