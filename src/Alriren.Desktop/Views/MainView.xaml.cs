/*
 * Code-behind of the view shown after login; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Alriren.Desktop.Views
{
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
