/*
 * Extends RubberBand so that releasing the left mouse button publishes the current SelectedRect as
 * a MapAreaInfo through a property that binds two-way.
 */
using Alriren.Desktop.Business.Models.Map;
using System.Windows;
using System.Windows.Input;

namespace Alriren.Desktop.CustomControls
{
    public class MapAreaSelector : RubberBand
    {
        public static readonly DependencyProperty MapAreaInfoProperty =
            DependencyProperty.Register(nameof(MapAreaInfo), typeof(MapAreaInfo), typeof(MapAreaSelector), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public MapAreaInfo MapAreaInfo
        {
            get => (MapAreaInfo)GetValue(MapAreaInfoProperty);
            set => SetValue(MapAreaInfoProperty, value);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            // výběr končí jen puštěním levého tlačítka, pravé otevírá kontextovou nabídku mapy
            if (e.ChangedButton == MouseButton.Left)
            {
                // Each release assigns a new MapAreaInfo object rather than editing the old one.
                // The bound source therefore gets a new value, not a changed shared one.
                MapAreaInfo = new MapAreaInfo { SelectedArea = SelectedRect };
            }
        }
    }
}
