using Alriren.Modules.Map.ViewModels;

using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{


    public partial class MapControlView : UserControl
    {
        public MapControlView()
        {
            InitializeComponent();
        }
    }
}
