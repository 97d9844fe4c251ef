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
    }
}
