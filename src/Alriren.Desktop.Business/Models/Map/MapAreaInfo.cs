/*
 * Wraps a WPF Rect that holds the selected area of the map.
 */
namespace Alriren.Desktop.Business.Models.Map;

using System.Windows;

public class MapAreaInfo
{
    #region Properties

    public Rect SelectedArea { get; set; }

    #endregion
}
