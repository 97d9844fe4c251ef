/*
 * Backs the registration form. The register command stays disabled while the bound registration
 * model reports errors; when executed, it sends the model to the authentication service. Progress,
 * success and failure are shown through the status text and its brush, and after a success it
 * waits one second before returning the inner region to the login view. Separate commands open the
 * licence page with the system's default handler and navigate back to login.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Services.Interfaces.AuthenticationAuthorization;
using Alriren.Desktop.Validation.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;

namespace Alriren.Modules.LoginAndRegistration.ViewModels;

public class RegistrationViewModel : BindableBase
{
    private readonly IAuthenticationService _authenticationService;
    private readonly IRegionManager _regionManager;
    private Brush _informationTextBrush;
    public Brush InformationTextBrush
    {
        get => _informationTextBrush;
        set => SetProperty(ref _informationTextBrush, value);
    }



    public RegistrationViewModel(IAuthenticationService authenticationService, IRegionManager regionManager)
    {
        _authenticationService = authenticationService;
        _regionManager = regionManager;
    }


    private UserRegistrationModel _registrationModel = new UserRegistrationModel();

    public UserRegistrationModel RegistrationModel
    {
        get => _registrationModel;
        set => SetProperty(ref _registrationModel, value);
    }

    private RegistrationError _registrationError = new RegistrationError();

    public RegistrationError RegistrationError
    {
        get => _registrationError;
        set => SetProperty(ref _registrationError, value);
    }

    private string _informationText;

    public string InformationText
    {
        get => _informationText;
        set => SetProperty(ref _informationText, value);
    }


    /// <summary>
    /// CanExecute is evaluated again whenever one of the five observed model properties changes, so
    /// the validation of those fields enables or disables the command.
    /// </summary>
    public DelegateCommand RegisterCommand =>
        _registerCommand ??= new DelegateCommand(ExecuteRegisterCommand, CanExecuteRegisterCommand)
            .ObservesProperty(() => RegistrationModel.FirstName)
            .ObservesProperty(() => RegistrationModel.LastName)
            .ObservesProperty(() => RegistrationModel.Email)
            .ObservesProperty(() => RegistrationModel.Password)
            .ObservesProperty(() => RegistrationModel.ConfirmPassword);

    private bool CanExecuteRegisterCommand()
    {
        // HasErrors comes from the model's own validation; this view model adds no rules of its
        // own.
        return !RegistrationModel.HasErrors;
    }

    private DelegateCommand _openHyperlinkCommand;

    public DelegateCommand OpenHyperlinkCommand =>
        _openHyperlinkCommand ??= new DelegateCommand(ExecuteOpenHyperlinkCommand);

    private void ExecuteOpenHyperlinkCommand()
    {
        var url = "http://www.product-site.example/cs/licence";
        // Running "cmd.exe /c start" hands the address to the shell, which opens it with the
        // default handler. CreateNoWindow keeps the console window hidden.
        var startInfo = new ProcessStartInfo
        {
            FileName = "cmd.exe",
            CreateNoWindow = true,
            Arguments = "/c start " + url
        };
        Process.Start(startInfo);
    }

    private DelegateCommand _navigateToLoginCommand;

    public DelegateCommand NavigateToLoginCommand =>
        _navigateToLoginCommand ??= new DelegateCommand(() =>
        {
            _regionManager.RequestNavigate("LoginAndRegistrationRegion", "LoginView");
        });
    private DelegateCommand _registerCommand;

    private async void ExecuteRegisterCommand()
    {
        // Resets the status to the neutral colour first, so a red brush from an earlier failed
        // attempt is replaced.
        InformationTextBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#43425D"));
        InformationText = "Probíhá registrace...";

        try
        {
            // Any exception from Register, whatever its kind, skips the success message and the
            // navigation and leads to the single failure message.
            await _authenticationService.Register(RegistrationModel);
            InformationTextBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#43425D"));
            InformationText = "Registrace proběhla úspěšně.";
            // The one-second pause lets the success message be seen before the view switches to
            // login.
            await Task.Delay(1000);
            _regionManager.RequestNavigate("LoginAndRegistrationRegion", "LoginView");
        }
        catch (Exception)
        {
            InformationTextBrush = Application.Current.FindResource("RedBrush") as Brush;
            InformationText = "Registrace byla neúspěšná. Prosím, zkontrolujte své internetové připojení.\nPokud problém přetrvává obraťte se na podporu.";
        }
    }
}
