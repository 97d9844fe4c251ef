namespace Alriren.Modules.Map.Logic;

/// <summary>
/// Конфигурационный объект карты
/// </summary>
public class MapConfig
{
	public int MaxZoom { get; set; }
	public int MinZoom { get; set; }
	public int TileSize { get; set; }
	public MapLimits StateBorders { get; set; }
	public double InitialCenterLon { get; set; }
	public double InitialCenterLat { get; set; }
}

/// <summary>
/// Рамки карты сообщения от JS к C#
/// </summary>
public record MapLimits
{
	public double West { get; init; }
	public double East { get; init; }
	public double North { get; init; }
	public double South { get; init; }
}
