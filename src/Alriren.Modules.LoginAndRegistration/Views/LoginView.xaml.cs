using Alriren.Modules.LoginAndRegistration.ViewModels;
using System.Windows.Controls;

namespace Alriren.Modules.LoginAndRegistration.Views;

public partial class LoginView : UserControl
{
    public LoginView()
    {
        InitializeComponent();
        // Runs the view model's load step on every Loaded event. Nothing runs if DataContext is
        // not a LoginViewModel.
        Loaded += (s, e) => (DataContext as LoginViewModel)?.LoadedCommand.Execute();
        //Note: Prism's databinding does not see function in this way (for passwords), therefore data binding is done manually (see LoginViewModel.ExecuteLoginCommand)
    }

}
