/*
 * Code-behind for the registration form; it only loads the XAML.
 */
using System.Windows.Controls;

namespace Alriren.Modules.LoginAndRegistration.Views;

public partial class RegistrationView : UserControl
{
    public RegistrationView()
    {
        InitializeComponent();
    }
}
