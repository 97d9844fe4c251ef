using Alriren.Desktop.Business.Models.Lokality;
using Alriren.Modules.Map.ViewModels;
using System.Windows.Controls;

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

        private void Lokality_SelectionChanged(object sender, SelectionChangedEventArgs e)
            => ((LokalitaListViewModel)DataContext).SelectedLokalitaCommand.Execute(((DataGrid)sender).SelectedItem as LokalitaInfo);
    }
}
