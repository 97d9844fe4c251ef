/*
 * Code-behind that only loads the panel's XAML; it handles no events itself.
 */
using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{


    public partial class UsekDetailControlPanelView : UserControl
    {
        public UsekDetailControlPanelView()
        {
            InitializeComponent();
        }
    }
}
