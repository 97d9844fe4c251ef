namespace Alriren.Modules.Map.Dialogs.Views;

/// <summary>
/// Interaction logic for CreateSectionDialog.xaml
/// </summary>
public partial class CreateSectionDialog
{
    public CreateSectionDialog()
    {
        InitializeComponent();
    }
}
