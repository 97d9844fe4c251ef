/*
 * Snapshot of a mouse event on the map: where the pointer sits as tile position plus offsets, and
 * which button reached which state.
 */
namespace Alriren.Desktop.Business.Models.Map;

using System.Windows.Input;

public class MouseInfo : IInsideMap, IInsideTile
{
    #region Properties

    public TilePosition TilePosition { get; set; } = null!;

    public Offsets Offsets { get; set; } = null!;

    public MouseButton MouseButton { get; set; }

    public MouseButtonState MouseButtonState { get; set; }

    #endregion
}
