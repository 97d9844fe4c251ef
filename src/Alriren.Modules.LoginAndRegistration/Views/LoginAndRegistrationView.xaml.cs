/*
 * Code-behind for the outer login-and-registration view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace Alriren.Modules.LoginAndRegistration.Views;

public partial class LoginAndRegistrationView : UserControl
{
    public LoginAndRegistrationView()
    {
        InitializeComponent();
    }
}
