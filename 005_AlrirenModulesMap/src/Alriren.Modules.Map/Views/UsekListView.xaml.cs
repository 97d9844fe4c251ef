using Alriren.Desktop.Business.Models.Useky;
using Alriren.Modules.Map.ViewModels;
using System.Windows.Controls;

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

        private void Useky_SelectionChanged(object sender, SelectionChangedEventArgs e)
            => ((UsekListViewModel)DataContext).SelectedRowCommand.Execute(((DataGrid)sender).SelectedItem as UsekFullInfo);
    }
}
