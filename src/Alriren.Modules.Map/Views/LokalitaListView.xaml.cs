/*
 * Code-behind for the lokalita list: releasing the left button on a data grid row sends that row's
 * item to SelectedLokalitaCommand.
 */
using Alriren.Desktop.Business.Models.Lokality;
using Alriren.Modules.Map.ViewModels;
using System.Windows.Controls;
using System.Windows.Input;

namespace Alriren.Modules.Map.Views
{
    /// <summary>
    /// Interaction logic for LokalitaListView.xaml
    /// </summary>
    public partial class LokalitaListView : UserControl
    {
        public LokalitaListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The `as` cast gives null for an item that is not a LokalitaInfo, so the command runs
        /// with null, while a DataContext of another type throws.
        /// </summary>
        private void Lokalita_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            => ((LokalitaListViewModel)DataContext).SelectedLokalitaCommand.Execute(((DataGridRow)sender).Item as LokalitaInfo);
    }
}
