/*
 * Drives the view shown after login. Two commands switch ControlAndNavigationRegion between the
 * map control and the usek list, and the first navigation to this view opens the map by itself.
 * Logout clears the saved login and both regions before the login view returns. A
 * ShowUsekNazevEvent subscription lets other views set and clear the UsekNazev heading.
 */
using Alriren.Desktop.Business.Events;
using Alriren.Desktop.Business.Events.EventArgs;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Services.Interfaces.AuthenticationAuthorization;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;

namespace Alriren.Desktop.ViewModels
{
    /// <summary>
    /// Hlavní pohled po přihlášení: navigace mezi mapou a seznamy, název zobrazeného úseku, odhlášení
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        private readonly IRegionManager _regionManager;
        private readonly IAuthenticationService _authenticationService;
        private readonly ISettingsService _settingsService;
        private string _usekNazev = string.Empty;
        /// <summary>
        /// The Owner of the last event that set a non-empty name. Example: view A sets a name, then
        /// B sets another; A's later empty event leaves B's name, and only B's empty event clears
        /// it.
        /// </summary>
        private string? _usekNazevOwner;
        /// <summary>
        /// Keeps OnNavigatedTo from reopening the map on every return to this view. Logout resets
        /// it so the next login opens the map again.
        /// </summary>
        private bool _isMapOpened;

        public MainViewModel(IRegionManager regionManager, IAuthenticationService authenticationService, ISettingsService settingsService, IEventAggregator ea)
        {
            _regionManager = regionManager;
            _authenticationService = authenticationService;
            _settingsService = settingsService;
            ea.GetEvent<ShowUsekNazevEvent>().Subscribe(ExecuteShowUsekNazev);
        }

        public string UsekNazev
        {
            get => _usekNazev;
            set => SetProperty(ref _usekNazev, value);
        }

        private DelegateCommand? _navigateToMapCommand;
        public DelegateCommand NavigateToMapCommand => _navigateToMapCommand ??= new DelegateCommand(() =>
            _regionManager.RequestNavigate("ControlAndNavigationRegion", "MapControlView"));

        private DelegateCommand? _navigateToUsekyCommand;
        public DelegateCommand NavigateToUsekyCommand => _navigateToUsekyCommand ??= new DelegateCommand(() =>
            _regionManager.RequestNavigate("ControlAndNavigationRegion", "UsekListControlPanelView"));

        private DelegateCommand? _logOutCommand;
        public DelegateCommand LogOutCommand => _logOutCommand ??= new DelegateCommand(ExecuteLogOutCommand);

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            if (!_isMapOpened)
            {
                _isMapOpened = true;
                NavigateToMapCommand.Execute();
            }
        }

        private async void ExecuteLogOutCommand()
        {
            try
            {
                await _authenticationService.LogOut();
            }
            catch
            {
                // odhlášení na serveru se nepovedlo, lokálně se uživatel odhlásí i tak
            }
            // Setting ShouldSaveLogin false also removes the refresh token from the settings file,
            // so a later start finds no saved token.
            _settingsService.ShouldSaveLogin = false;
            _settingsService.IsUserLoggedIn = false;
            // The login view is requested first; emptying both regions afterwards makes the next
            // login create their views and view models anew. Removing the map also triggers
            // MapViewModel.Destroy through Prism's region handling.
            _regionManager.RequestNavigate("MainRegion", "LoginAndRegistrationView");

            // další přihlášení začne jako první: mapa se otevře a pohledy i view modely obou regionů vzniknou znovu
            _regionManager.Regions["ControlAndNavigationRegion"].RemoveAll();
            _regionManager.Regions["ContentRegion"].RemoveAll();
            _isMapOpened = false;
            UsekNazev = string.Empty;
        }

        /// <summary>
        /// Prázdný název smaže jen ten pohled, který jej zobrazil
        /// </summary>
        private void ExecuteShowUsekNazev(ShowUsekNazevEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Usek))
            {
                UsekNazev = e.Usek;
                _usekNazevOwner = e.Owner;
            }
            else if (e.Owner == _usekNazevOwner)
            {
                UsekNazev = string.Empty;
            }
        }
    }
}
