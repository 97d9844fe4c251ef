/*
 * Code-behind for the objekt list: releasing the left button on a data grid row sends that row's
 * item to SelectedObjektCommand.
 */
using Alriren.Desktop.Business.Models.Objekty;
using Alriren.Modules.Map.ViewModels;
using System.Windows.Controls;
using System.Windows.Input;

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

        /// <summary>
        /// An item that is not an ObjektInfo reaches the command as null, while a DataContext of
        /// another type throws.
        /// </summary>
        private void Objekt_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            => ((ObjektListViewModel)DataContext).SelectedObjektCommand.Execute(((DataGridRow)sender).Item as ObjektInfo);
    }
}
