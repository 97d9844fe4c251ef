/*
 * WPF binding converter that turns a sequence of PolygonInfo into a PointCollection, each vertex
 * becoming a Point at (Left, Top). Conversion back is not supported and throws.
 */
using Alriren.Desktop.Business.Models.Map;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Alriren.Modules.Map.Views
{
    /// <summary>
    /// Vrcholy polygonu skajonu (umístěné v pohledu) jako body pro Polygon
    /// </summary>
    public class PolygonPointsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new PointCollection(((IEnumerable<PolygonInfo>)value).Select(v => new Point(v.Left, v.Top)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
