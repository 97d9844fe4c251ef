/*
 * Shell window that Prism resolves as the main window; it only loads its XAML.
 */
using System.Windows;

namespace Alriren.Desktop
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
