using Microsoft.Extensions.Configuration;

namespace Alriren.Desktop.Tests;

/// <summary>
/// The program's own appsettings.json, with the API addresses pointed at a given server.
/// </summary>
public static class TestConfiguration
{
    /// <summary>
    /// The in-memory values are added after the JSON file, so these two keys override it.
    /// </summary>
    public static IConfiguration Create(string? apiUrl = null) => new ConfigurationBuilder()
        .SetBasePath(AppContext.BaseDirectory)
        .AddJsonFile("appsettings.json")
        .AddInMemoryCollection(new Dictionary<string, string?> { ["ApiUrl"] = apiUrl, ["TileUrl"] = apiUrl })
        .Build();
}
