/*
 * Groups four LineInMap values, one for each compass side, that together mark the map's edges.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class MapEdgeLines
{
    #region Properties

    public LineInMap West { get; set; } = null!;

    public LineInMap East { get; set; } = null!;

    public LineInMap North { get; set; } = null!;

    public LineInMap South { get; set; } = null!;

    #endregion
}
