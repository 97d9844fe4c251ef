/*
 * Code-behind that only loads the view's XAML, with no handlers.
 */
using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{
    public partial class UsekDetailView : UserControl
    {
        public UsekDetailView()
        {
            InitializeComponent();
        }
    }
}
