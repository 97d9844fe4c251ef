/*
 * Combines a horizontal and a vertical segment to identify one quadrant.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class Quadrant
{
    #region Properties

    public HorizontalSegment Horizontal { get; set; } = null!;

    public VerticalSegment Vertical { get; set; } = null!;

    #endregion
}
