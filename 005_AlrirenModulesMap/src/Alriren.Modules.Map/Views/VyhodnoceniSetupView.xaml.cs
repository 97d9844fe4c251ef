using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{


    public partial class VyhodnoceniSetupView : UserControl
    {
        public VyhodnoceniSetupView()
        {
            InitializeComponent();
        }
    }
}
