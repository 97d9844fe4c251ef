/*
 * Code-behind for the usek list: releasing the left button on a data grid row sends that row's
 * item to the view model's SelectedRowCommand.
 */
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Modules.Map.ViewModels;
using System.Windows.Controls;
using System.Windows.Input;

namespace Alriren.Modules.Map.Views
{
    /// <summary>
    /// Interaction logic for UsekListView.xaml
    /// </summary>
    public partial class UsekListView : UserControl
    {
        public UsekListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An item that is not a UsekFullInfo reaches the command as null.
        /// </summary>
        private void Usek_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            => ((UsekListViewModel)DataContext).SelectedRowCommand.Execute(((DataGridRow)sender).Item as UsekFullInfo);
    }
}
