/*
 * Code-behind for the setup view: it forwards three events to VyhodnoceniSetupViewModel commands,
 * namely the popis field losing focus, a change to an image and a change in image order.
 */
using Alriren.Desktop.CustomControls.CustomEventArgs;
using Alriren.Modules.Map.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{


    public partial class VyhodnoceniSetupView : UserControl
    {
        public VyhodnoceniSetupView()
        {
            InitializeComponent();
        }

        // Události popisu a fotografií předává pohled příkazům view modelu
        private VyhodnoceniSetupViewModel ViewModel => (VyhodnoceniSetupViewModel)DataContext;

        /// <summary>
        /// Fires each time the field loses focus, not on every keystroke.
        /// </summary>
        private void Popis_LostFocus(object sender, RoutedEventArgs e) => ViewModel.PopisLostFocusCommand.Execute();

        /// <summary>
        /// The event args are passed through unchanged as the command parameter.
        /// </summary>
        private void ImageManagingBorder_ImageChanged(object sender, ImageChangedEventArgs e) => ViewModel.ImageChangedCommand.Execute(e);

        /// <summary>
        /// OrderChanged carries no data, so the command runs with no parameter.
        /// </summary>
        private void ImageManagingBorder_OrderChanged(object sender, EventArgs e) => ViewModel.OrderChangedCommand.Execute();
    }
}
