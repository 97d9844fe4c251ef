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
    }
}
