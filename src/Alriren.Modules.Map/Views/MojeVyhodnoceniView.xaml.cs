/*
 * Code-behind for MojeVyhodnoceniView; it only loads the XAML-defined layout and handles no events
 * in code.
 */
using Alriren.Modules.Map.Dialogs.Views;
using Alriren.Modules.Map.ViewModels;

using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{
    /// <summary>
    /// Interaction logic for MojeVyhodnoceniView.xaml
    /// </summary>
    public partial class MojeVyhodnoceniView : UserControl
    {
        public MojeVyhodnoceniView()
        {
            InitializeComponent();
        }
    }
}
