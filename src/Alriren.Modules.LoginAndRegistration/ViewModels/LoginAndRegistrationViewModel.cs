/*
 * Backs the outer login-and-registration view. It shows the application's package version, which
 * is read once in the constructor. Whenever the view is navigated to, it fills its inner region
 * with the login view, so login is the child view shown first.
 */
using System;
using System.Windows;
using Alriren.Desktop.Core.BaseClases;
using Prism.Regions;
using Windows.ApplicationModel;
using PackageVersion = Windows.ApplicationModel.PackageVersion;

namespace Alriren.Modules.LoginAndRegistration.ViewModels
{
    /// <summary>
    /// Obsahuje package náležející k přihlášení+registraci, v aktuálním období pouze informaci o verzi
    /// </summary>
    public class LoginAndRegistrationViewModel : ViewModelBase
    {
        private readonly IRegionManager _regionManager;
        private string _applicationVersion;
        public string ApplicationVersion
        {
            get => _applicationVersion;
            set => SetProperty(ref _applicationVersion, value);
        }
        public LoginAndRegistrationViewModel(IRegionManager regionManager)
        {
            _regionManager = regionManager;
            // Package.Current throws when the process runs without package identity, for example
            // when started unpackaged, and the catch then shows a placeholder text instead of a
            // version.
            try
            {
                PackageVersion version = Package.Current.Id.Version;
                ApplicationVersion = $"{version.Major}.{version.Minor}.{version.Build}.{version.Revision}";
            }
            catch
            {
                ApplicationVersion = "Not Installed";
            }
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            _regionManager.RequestNavigate("LoginAndRegistrationRegion", "LoginView");
        }
    }
}
