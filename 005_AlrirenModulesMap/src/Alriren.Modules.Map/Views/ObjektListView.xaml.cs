using Alriren.Desktop.Business.Models.Objekty;
using Alriren.Modules.Map.ViewModels;
using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{
    /// <summary>
    /// Interaction logic for ObjektListView.xaml
    /// </summary>
    public partial class ObjektListView : UserControl
    {
        public ObjektListView()
        {
            InitializeComponent();
        }

        private void Objekty_SelectionChanged(object sender, SelectionChangedEventArgs e)
            => ((ObjektListViewModel)DataContext).SelectedObjektCommand.Execute(((DataGrid)sender).SelectedItem as ObjektInfo);
    }
}
