/*
 * Drives the login screen. On load it first tries to restore a session from a stored refresh
 * token, then falls back to credentials from configuration, and otherwise waits for the user's
 * login command. Both successful paths copy the returned user into the injected AuthenticatedUser,
 * set the settings service's login flags and navigate the main region to the main view. Failures
 * only change the status text and its brush, so the user stays on this screen.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Microsoft.Extensions.Configuration;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Services.Interfaces.AuthenticationAuthorization;
using Prism.Commands;
using Prism.Regions;

namespace Alriren.Modules.LoginAndRegistration.ViewModels;

public class LoginViewModel : ViewModelBase
{
    private readonly IAuthenticationService _authenticationService;
    private readonly AuthenticatedUser _currentUser;
    private readonly IRegionManager _regionManager;
    private readonly IConfiguration _configuration;
    private readonly ISettingsService _settingsService;
    /// <summary>
    /// Bound to the remember-login choice. It is copied into ShouldSaveLogin only after a manual
    /// login succeeds.
    /// </summary>
    private bool _shouldRememberLogin;
    private string _userName;
    private Brush _informationTextBrush;
    private string _informationText;

    public string UserName
    {
        get => _userName;
        set => SetProperty(ref _userName, value);
    }

    public string InformationText
    {
        get => _informationText;
        set => SetProperty(ref _informationText, value);
    }
    public Brush InformationTextBrush
    {
        get => _informationTextBrush;
        set => SetProperty(ref _informationTextBrush, value);
    }
    public bool ShouldRememberLogin
    {
        get => _shouldRememberLogin;
        set => SetProperty(ref _shouldRememberLogin, value);
    }

    private DelegateCommand<string> _loginCommand;

    /// <summary>
    /// Created lazily on first access. Its string parameter is the password supplied by the view.
    /// </summary>
    public DelegateCommand<string> LoginCommand =>
        _loginCommand ??= new DelegateCommand<string>(ExecuteLoginCommand);

    private DelegateCommand _navigateToRegistrationCommand;

    public DelegateCommand NavigateToRegistrationCommand =>
        _navigateToRegistrationCommand ??= new DelegateCommand(() =>
        {
            _regionManager.RequestNavigate("LoginAndRegistrationRegion", "RegistrationView");
        });

    private DelegateCommand _loadedCommand;

    /// <summary>
    /// Executed from the view's Loaded handler, so the automatic login attempts run whenever the
    /// view raises Loaded.
    /// </summary>
    public DelegateCommand LoadedCommand =>
        _loadedCommand ??= new DelegateCommand(ExecuteLoadedCommand);

    public LoginViewModel(IAuthenticationService authenticationService, AuthenticatedUser currentUser,
        IRegionManager regionManager, IConfiguration configuration, ISettingsService settingsService)
    {
        _authenticationService = authenticationService;
        _currentUser = currentUser;
        _regionManager = regionManager;
        _configuration = configuration;
        _settingsService = settingsService;
    }

    /// <summary>
    /// Runs its awaited steps in order: token refresh, then configuration login. Each step catches
    /// its own failures, because nothing awaits this method.
    /// </summary>
    private async void ExecuteLoadedCommand()
    {
        //check if token exists
        var refreshToken = string.Empty;
        try
        {
            refreshToken = _settingsService.GetRefreshToken();
        }
        catch
        {
            //potential unauthorizedaccess exception -> do nothing
        }

        // If reading the token failed above, the token is still empty and the refresh attempt is
        // skipped.
        if (refreshToken != string.Empty)
        {
            try
            {
                //if refresh token exists, i want to refresh access token
                var user = await _authenticationService.RefreshAccessToken(refreshToken);
                RefreshUserData(user);
                _settingsService.IsUserLoggedIn = true;
                // A stored token means the login was saved before, so saving stays switched on.
                _settingsService.ShouldSaveLogin = true;
                _regionManager.RequestNavigate("MainRegion", "MainView");
                return; // přihlášen obnoveným tokenem, přihlašovací údaje z konfigurace se nepoužijí
            }
            catch
            {
                // A failed refresh does not return, so execution continues to the configuration
                // credentials below and may still log in.
                InformationTextBrush = Application.Current.FindResource("RedBrush") as Brush;
                InformationText = "Vaše přihlášení vypršelo.";
            }
        }

        //this is because current configuration for setting crendetials is dirty. 

        var username = _configuration.GetValue<string>("UserName");
        var password = _configuration.GetValue<string>("Password");
        // Automatic login runs only when neither value is the empty string. The configured user
        // name is put into the field first, because Login reads UserName.
        if (username != "" && password != "")
        {
            UserName = username;
            await Login(password);
        }
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        // Clears the status message and the user name on every navigation to this view, so text
        // from an earlier visit does not remain.
        InformationText = "";
        UserName = "";
    }

    private async void ExecuteLoginCommand(string password)
    {
        // The password arrives as the command parameter and is passed straight through; it is
        // never stored in a field.
        await Login(password);
    }

    private async Task Login(string password)
    {
        //private right now because usage of password textbox maybe change
        try
        {
            // Sets the neutral status colour before the request, which replaces any red brush left
            // by an earlier failure.
            InformationTextBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#43425D"));
            InformationText = "Přihlašuji...";
            var user = await _authenticationService.Authenticate(UserName, password);
            // The shared user is updated and the flags are set only after Authenticate returns. If
            // it throws, all of these steps and the navigation are skipped.
            RefreshUserData(user);
            _settingsService.IsUserLoggedIn = true;
            _settingsService.ShouldSaveLogin = ShouldRememberLogin;
            _regionManager.RequestNavigate("MainRegion", "MainView");
        }
        catch (HttpRequestException exception)
        {
            InformationTextBrush = Application.Current.FindResource("RedBrush") as Brush;
            // StatusCode is null when no response arrived, such as on a network failure, and that
            // case falls to the default message about the connection.
            switch (exception.StatusCode)
            {
                // A 400 response maps to a wrong-credentials message, 401 to missing rights, and
                // 409 to the maximum number of logins being reached.
                case System.Net.HttpStatusCode.BadRequest:
                    // Handle 400 Bad Request error
                    InformationText = "Přihlášení nebylo úspěšné. Prosím, zkontrolujte své přihlašovací údaje.";
                    break;
                case System.Net.HttpStatusCode.Unauthorized:
                    // Handle 401 Unauthorized error
                    InformationText = "Přihlášení nebylo úspěšné. Nemáte dostatečná práva.";
                    break;
                case System.Net.HttpStatusCode.Conflict:
                    // Handle 409 Conflict error
                    InformationText = "Přihlášení nebylo úspěšné. Bylo dosaženo maximálního počtu přihlášení.";
                    break;
                default:
                    // Handle other HTTP errors
                    InformationText =
                        "Přihlášení nebylo úspěšné. Prosím, zkontrolujte své internetové připojení.\nPokud problém přetrvává obraťte se na podporu.";
                    break;
            }
        }
        catch (Exception)
        {
            // Any other exception, including a failure in RefreshUserData or navigation, gets the
            // same connection message as unmapped HTTP errors.
            InformationTextBrush = Application.Current.FindResource("RedBrush") as Brush;
            InformationText =
                "Přihlášení nebylo úspěšné. Prosím, zkontrolujte své internetové připojení.\nPokud problém přetrvává obraťte se na podporu.";
        }
    }

    /// <summary>
    /// Copies the user name, Id, Email and Parametry onto the existing instance. Any other members
    /// of that object keep their earlier values.
    /// </summary>
    private void RefreshUserData(AuthenticatedUser user)
    {
        //this was made to keep the references to current user stored in private currentUser,
        //which is shared (I did not want to make new instance, since there are values which are not tied to authorized user, but to user himself)
        _currentUser.UserName = user.UserName;
        _currentUser.Id = user.Id;
        _currentUser.Email = user.Email;
        _currentUser.Parametry = user.Parametry;
    }

}
