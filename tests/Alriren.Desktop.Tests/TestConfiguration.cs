using Microsoft.Extensions.Configuration;

namespace Alriren.Desktop.Tests;

/// <summary>
/// The map configuration of the program, with the API addresses pointed at a given server.
/// </summary>
public static class TestConfiguration
{
    public static IConfiguration Create(string? apiUrl = null) => new ConfigurationBuilder()
        .AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["MapConfig:MaxZoom"] = "18", ["MapConfig:MinZoom"] = "7", ["MapConfig:TileSize"] = "256",
            ["MapConfig:StateBorders:West"] = "12.09", ["MapConfig:StateBorders:East"] = "18.86",
            ["MapConfig:StateBorders:North"] = "51.06", ["MapConfig:StateBorders:South"] = "48.55",
            ["MapConfig:InitialCenterLat"] = "49.8", ["MapConfig:InitialCenterLon"] = "15.47",
            ["ApiUrl"] = apiUrl, ["TileUrl"] = apiUrl
        })
        .Build();
}
