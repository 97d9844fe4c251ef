/*
 * Carries a map center position together with a flag for whether the map should be initialized.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class ExactCenterPositionInfo
{
    #region Properties

    public IInsideMap CenterPosition { get; set; } = null!;

    public bool ShouldInitializeMap { get; set; }

    #endregion
}
