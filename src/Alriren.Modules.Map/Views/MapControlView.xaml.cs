/*
 * Code-behind for the map filter panel: it runs the view model's load command when the control is
 * loaded. It turns each lokTyp or skupina check box toggle into a command call carrying that
 * filter item's Id.
 */
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Business.Models.Skupiny;
using Alriren.Modules.Map.ViewModels;

using System.Windows;
using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{


    public partial class MapControlView : UserControl
    {
        public MapControlView()
        {
            InitializeComponent();
            // Runs on every Loaded event, so the command fires again if the control is removed
            // from the visual tree and added back.
            Loaded += (s, e) => ViewModel.OnLoadedCommand.Execute();
        }

        // Zaškrtnutí filtrů předává pohled příkazům view modelu s Id položky
        private MapControlViewModel ViewModel => (MapControlViewModel)DataContext;

        /// <summary>
        /// The check box's DataContext is its bound filter item; an item that is not a LokTypFilter
        /// throws InvalidCastException before any command runs.
        /// </summary>
        private void LokTyp_Checked(object sender, RoutedEventArgs e) => ViewModel.CheckedLokTypCommand.Execute(((LokTypFilter)((FrameworkElement)sender).DataContext).Id);

        private void LokTyp_Unchecked(object sender, RoutedEventArgs e) => ViewModel.UncheckedLokTypCommand.Execute(((LokTypFilter)((FrameworkElement)sender).DataContext).Id);

        /// <summary>
        /// Skupina filters follow the same pattern with SkupinaFilter items and their own pair of
        /// commands.
        /// </summary>
        private void Skupina_Checked(object sender, RoutedEventArgs e) => ViewModel.CheckedSkupinaCommand.Execute(((SkupinaFilter)((FrameworkElement)sender).DataContext).Id);

        private void Skupina_Unchecked(object sender, RoutedEventArgs e) => ViewModel.UncheckedSkupinaCommand.Execute(((SkupinaFilter)((FrameworkElement)sender).DataContext).Id);
    }
}
