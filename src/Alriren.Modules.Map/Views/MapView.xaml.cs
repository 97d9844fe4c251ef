/*
 * Code-behind for the map surface: it forwards size changes and mouse input to MapViewModel, with
 * positions measured relative to MapSurface. A left-button press captures the mouse and the
 * release frees it, so moves during a drag still arrive after the pointer leaves the surface.
 */
using Alriren.Modules.Map.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Alriren.Modules.Map.Views
{


    /// <summary>
    /// Interaction logic for MapView.xaml
    /// </summary>
    public partial class MapView : UserControl
    {
        public MapView()
        {
            InitializeComponent();
        }

        // Události myši a velikosti mapy předává pohled svému view modelu
        private MapViewModel ViewModel => (MapViewModel)DataContext;

        /// <summary>
        /// After each resize, the view model gets the surface's new size in device-independent
        /// units.
        /// </summary>
        private void MapSurface_SizeChanged(object sender, SizeChangedEventArgs e) => ViewModel.SetViewSize(e.NewSize);

        private void MapSurface_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MapSurface.CaptureMouse();
            ViewModel.MouseLeftButtonDown(e.GetPosition(MapSurface));
        }

        private void MapSurface_MouseMove(object sender, MouseEventArgs e) => ViewModel.MouseMove(e.GetPosition(MapSurface));

        private void MapSurface_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Capture is released before forwarding; if the drag ended past the surface's edge,
            // the position lies outside it and can be negative.
            MapSurface.ReleaseMouseCapture();
            ViewModel.MouseLeftButtonUp(e.GetPosition(MapSurface));
        }

        /// <summary>
        /// Right-button presses are forwarded without capture, and no right-button release is
        /// passed on.
        /// </summary>
        private void MapSurface_MouseRightButtonDown(object sender, MouseButtonEventArgs e) => ViewModel.MouseRightButtonDown(e.GetPosition(MapSurface));
    }
}
