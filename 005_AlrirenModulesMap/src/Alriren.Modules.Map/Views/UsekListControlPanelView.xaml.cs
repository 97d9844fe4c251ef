using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{
    /// <summary>
    /// Interaction logic for UsekListControlPanelView.xaml
    /// </summary>
    public partial class UsekListControlPanelView : UserControl
    {
        public UsekListControlPanelView()
        {
            InitializeComponent();
        }
    }
}
