/*
 * Code-behind that only loads the analysis view's XAML; it handles no events in code.
 */
using Alriren.Modules.Map.ViewModels;

using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{


    /// <summary>
    /// Interaction logic for AnalysisView.xaml
    /// </summary>
    public partial class AnalysisView : UserControl
    {
        public AnalysisView()
        {
            InitializeComponent();
        }
    }
}
