using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{


    /// <summary>
    /// Interaction logic for MapView.xaml
    /// </summary>
    public partial class MapView : UserControl
    {
        public MapView()
        {
            InitializeComponent();
        }
    }
}
