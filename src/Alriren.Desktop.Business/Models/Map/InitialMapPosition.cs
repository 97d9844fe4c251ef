/*
 * Pairs a center position on the map with an integer zoom level.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class InitialMapPosition
{
    #region Properties

    public IInsideMap CenterPosition { get; set; } = null!;

    public int Zoom { get; set; }

    #endregion
}
