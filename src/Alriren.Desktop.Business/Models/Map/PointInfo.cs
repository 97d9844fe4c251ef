/*
 * Map element for a point marker that adds its Medailonek, a drawing brush and an optional zoom
 * value.
 */
namespace Alriren.Desktop.Business.Models.Map;

using System.Windows.Media;
using Useky;

public class PointInfo : MapElement
{
    #region Properties

    public UsekMedailonek Medailonek { get; set; } = null!;

    public int? PositionSetInZoom { get; set; }

    public Brush Brush { get; set; } = null!;

    #endregion
}
