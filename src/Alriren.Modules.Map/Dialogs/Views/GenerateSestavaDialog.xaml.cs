namespace Alriren.Modules.Map.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for GenerateSestavaDialog.xaml
    /// </summary>
    public partial class GenerateSestavaDialog
    {
        public GenerateSestavaDialog()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
