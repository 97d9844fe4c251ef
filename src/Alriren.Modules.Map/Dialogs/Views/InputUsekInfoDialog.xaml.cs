namespace Alriren.Modules.Map.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for InputUsekInfoDialog.xaml
    /// </summary>
    public partial class InputUsekInfoDialog
    {
        public InputUsekInfoDialog()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
