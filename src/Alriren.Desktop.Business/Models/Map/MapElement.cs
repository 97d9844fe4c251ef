/*
 * Base for items placed on the map, holding tile position, offsets and canvas Left and Top as
 * bindable properties. Setting IsToolTipOpen to true raises ToolTipOpened, so listeners can react
 * when an element's tooltip shows.
 */
namespace Alriren.Desktop.Business.Models.Map;

using Prism.Mvvm;
using System;

public class MapElement : BindableBase, IInsideMap, IInsideTile
{
    #region Private fields

    private TilePosition _tilePosition = null!;
    private Offsets _offsets = null!;
    private double _left;
    private double _top;
    private bool _isToolTipOpen;

    #endregion

    #region Properties

    public TilePosition TilePosition
    {
        get => _tilePosition;
        set => SetProperty(ref _tilePosition, value);
    }

    public Offsets Offsets
    {
        get => _offsets;
        set => SetProperty(ref _offsets, value);
    }

    public double Left
    {
        get => _left;
        set => SetProperty(ref _left, value);
    }

    public double Top
    {
        get => _top;
        set => SetProperty(ref _top, value);
    }

    public event EventHandler? ToolTipOpened;

    public bool IsToolTipOpen
    {
        get => _isToolTipOpen;
        set
        {
            // The event fires after the field is stored, and it fires on every true assignment,
            // even when the value was already true, because the result of SetProperty is ignored.
            SetProperty(ref _isToolTipOpen, value);
            if (value)
            {
                ToolTipOpened?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    #endregion
}
