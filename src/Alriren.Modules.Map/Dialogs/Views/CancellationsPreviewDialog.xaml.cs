using System.Windows.Controls;

namespace Alriren.Modules.Map.Dialogs.Views;

/// <summary>
/// Interaction logic for CancellationsPreviewDialog.xaml
/// </summary>
public partial class CancellationsPreviewDialog : UserControl
{
    public CancellationsPreviewDialog()
    {
        // Loads the XAML markup. Named elements are null until this call returns, so code that
        // touches them must run after it.
        InitializeComponent();
    }
}
