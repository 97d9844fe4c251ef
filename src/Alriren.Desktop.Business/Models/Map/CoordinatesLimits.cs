/*
 * Mutable pair of Coordinates that bounds an area by its left-top and right-bottom corners.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class CoordinatesLimits
{
    #region Properties

    public Coordinates LeftTop { get; set; } = null!;

    public Coordinates RightBottom { get; set; } = null!;

    #endregion
}
