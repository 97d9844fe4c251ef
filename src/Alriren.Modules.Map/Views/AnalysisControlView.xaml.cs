using System.Windows.Controls;

namespace Alriren.Modules.Map.Views
{


    /// <summary>
    /// Interaction logic for AnalysisControlView.xaml
    /// </summary>
    public partial class AnalysisControlView : UserControl
    {
        public AnalysisControlView()
        {
            // Loads the compiled XAML; without it the control shows nothing.
            InitializeComponent();
        }
    }
}
