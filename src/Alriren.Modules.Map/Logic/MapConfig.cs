namespace Alriren.Modules.Map.Logic;

/// <summary>
/// Konfigurace mapy (sekce MapConfig v appsettings.json)
/// </summary>
public class MapConfig
{
	/// <summary>
	/// Bound from the MapConfig section. Keys missing there leave the property at its default.
	/// </summary>
	public int MaxZoom { get; set; }
	public int MinZoom { get; set; }
	public int TileSize { get; set; }
	public MapLimits StateBorders { get; set; }
	public double InitialCenterLon { get; set; }
	public double InitialCenterLat { get; set; }
}

/// <summary>
/// Hranice mapy ve stupních zeměpisné délky a šířky
/// </summary>
public record MapLimits
{
	/// <summary>
	/// West and East are longitudes, North and South latitudes. They are drawn as border lines by
	/// ReloadEdgeLines.
	/// </summary>
	public double West { get; init; }
	public double East { get; init; }
	public double North { get; init; }
	public double South { get; init; }
}
