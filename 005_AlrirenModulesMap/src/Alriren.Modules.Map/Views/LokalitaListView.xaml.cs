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
    }
}
