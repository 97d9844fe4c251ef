/*
 * Checks what SettingsService keeps and returns, how MapManager picks its starting view from it,
 * and how TileService orders tiles fetched from a test server. The settings file sits in a fresh
 * temporary folder per service, and the start-position test hands one service to two managers so a
 * saved position carries across.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Services;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Modules.Map.Logic;

namespace Alriren.Desktop.Tests;

public class SettingsAndTilesTests
{
    /// <summary>
    /// A new GUID folder per call keeps saved state from leaking between tests.
    /// </summary>
    private static SettingsService Settings(TokenHandler tokens) => new(tokens)
    {
        SettingsFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "settings.json")
    };

    [Fact]
    public void Settings_KeepRefreshTokenOnlyWhenAskedAndMapState()
    {
        var settings = Settings(new TokenHandler { RefreshToken = "obnovovaci" });
        // The refresh token is returned only while ShouldSaveLogin is true, otherwise an empty
        // string, and reading map state before any save throws.
        Assert.Equal(string.Empty, settings.GetRefreshToken());
        Assert.ThrowsAny<Exception>(() => settings.GetLastMapState());

        settings.ShouldSaveLogin = true;
        Assert.Equal("obnovovaci", settings.GetRefreshToken());
        settings.ShouldSaveLogin = false;
        Assert.Equal(string.Empty, settings.GetRefreshToken());

        settings.SaveMapState(new MapStateInfo { CenterCoordinates = new Coordinates(50.1, 14.4), Zoom = 9 });
        var state = settings.GetLastMapState();
        Assert.Equal((50.1, 14.4, 9), (state.CenterCoordinates.Latitude, state.CenterCoordinates.Longitude, state.Zoom));
    }

    [Fact]
    public void InitialMapPosition_FallsBackOnConfigurationUntilAPositionIsSaved()
    {
        var settings = Settings(new TokenHandler());
        // Nothing is saved yet, so the start equals the point 49.8, 15.47 at zoom 7 taken from
        // configuration.
        var mapManager = new MapManager(TestConfiguration.Create(), null, null, null, null, settings);

        var initial = mapManager.GetInitialMapPosition();
        var configured = mapManager.LonLatToPixels(new Coordinates(49.8, 15.47), 7);
        Assert.Equal((7, configured.TilePosition.X, configured.TilePosition.Y, configured.Offsets.X), (initial.Zoom, initial.CenterPosition.TilePosition.X, initial.CenterPosition.TilePosition.Y, initial.CenterPosition.Offsets.X));

        mapManager.SaveMapPosition(mapManager.LonLatToPixels(new Coordinates(50.1, 14.4), 12), 12);
        // A second manager over the same settings reads back the position saved through the first.
        var saved = new MapManager(TestConfiguration.Create(), null, null, null, null, settings).GetInitialMapPosition();
        var center = mapManager.PixelsToLonLat(saved.CenterPosition.TilePosition.X, saved.CenterPosition.TilePosition.Y, 12, saved.CenterPosition.Offsets.X, saved.CenterPosition.Offsets.Y);
        Assert.Equal((12, 50.1, 14.4), (saved.Zoom, Math.Round(center.Latitude, 9), Math.Round(center.Longitude, 9)));
    }

    [Fact]
    public async Task TileService_ReturnsLinesAndRectanglesInOrder()
    {
        await using var api = await Api.StartAsync(userName: null);
        var service = new TileService(new TileApiClient(api.Configuration));

        // The line call takes zoom, start Y, count and fixed X; the rectangle call takes zoom, X,
        // Y and two extents, and returns rows with X varying fastest. Names read X_Y_Z.
        var column = await service.GetTilesLineAsync(7, 42, 3, 68, TileSelectionMode.Vertical);
        var rectangle = await service.GetTilesRectangleAsync(7, 68, 42, 2, 2);

        Assert.Equal(new[] { "68_42_7", "68_43_7", "68_44_7" }, column.Select(t => t!.Coordinates.ToString()));
        Assert.Equal(new[] { "68_42_7", "69_42_7", "68_43_7", "69_43_7" }, rectangle!.Select(t => t.Coordinates.ToString()));
        Assert.Equal(0x89, rectangle!.First().Data[0]);
    }
}
