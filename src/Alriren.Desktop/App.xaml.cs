/*
 * Boots the Prism application on Unity. RegisterTypes fills the container with configuration,
 * services and AutoMapper, ConfigureModuleCatalog adds the login and map modules, and CreateShell
 * resolves MainWindow. Prism runs OnInitialized after the shell and the modules are set up, and
 * the first navigation there sends MainRegion to the login view. Registrations decide lifetime:
 * singletons are shared for the whole run, and plain Register gives every resolve a new instance.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Services;
using Alriren.Desktop.Services.AuthenticationAuthorization;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Services.Interfaces.AuthenticationAuthorization;
using Alriren.Desktop.Views;
using Alriren.Modules.LoginAndRegistration;
using Alriren.Modules.Map;
using Alriren.Modules.Map.Cache;
using AutoMapper;
using Microsoft.Extensions.Configuration;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;
using System.Windows;

namespace Alriren.Desktop
{
    public partial class App : PrismApplication
    {
        protected override Window CreateShell()
        {
            return Container.Resolve<MainWindow>();
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // appsettings.json is read from the executable's directory and is required.
            // AddJsonFile without optional set throws on Build when the file is absent.
            var configuration = new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json")
                .Build();
            containerRegistry.RegisterInstance<IConfiguration>(configuration);
            // A missing DevelopmentOptions section yields default options instead of null.
            // MapViewModel receives this instance through its constructor and reads
            // ShouldCheckSkajons without a null check.
            containerRegistry.RegisterInstance(configuration.GetSection("DevelopmentOptions").Get<DevelopmentOptions>() ?? new DevelopmentOptions());
            // These singletons give every consumer the same object. This includes the token
            // handler whose RefreshToken SettingsService saves and SettingsService's in-memory
            // IsUserLoggedIn.
            containerRegistry.RegisterSingleton<AuthenticatedUser>();

            containerRegistry.RegisterSingleton<ITokenHandler, TokenHandler>();
            containerRegistry.RegisterSingleton<IAlrirenApiClient, AlrirenApiClient>();
            containerRegistry.RegisterSingleton<IAuthentificationClient, AuthentificationClient>();
            containerRegistry.RegisterSingleton<TileApiClient>();
            containerRegistry.RegisterSingleton<ISettingsService, SettingsService>();

            // Transient registrations: each view model that resolves a service gets its own
            // instance, so any state a service holds is not shared.
            containerRegistry.Register<IAuthenticationService, AuthenticationService>();
            containerRegistry.Register<IAuthorizationService, AuthorizationService>();
            containerRegistry.Register<IAnalyzaService, AnalyzaService>();
            containerRegistry.Register<IConfigurationService, ConfigurationService>();
            containerRegistry.Register<IDokumentyService, DokumentyService>();
            containerRegistry.Register<IDownloadService, DownloadService>();
            containerRegistry.Register<IKriteriaService, KriteriaService>();
            containerRegistry.Register<ILokTypyService, LokTypyService>();
            containerRegistry.Register<ILokalityService, LokalityService>();
            containerRegistry.Register<IObjektyService, ObjektyService>();
            containerRegistry.Register<ISkajonyService, SkajonyService>();
            containerRegistry.Register<ISkupinyService, SkupinyService>();
            containerRegistry.Register<ITileService, TileService>();
            containerRegistry.Register<IUsekStranyService, UsekStranyService>();
            containerRegistry.Register<IUsekyService, UsekyService>();
            containerRegistry.Register<IVariantyService, VariantyService>();
            containerRegistry.Register<IVyhodnoceniService, VyhodnoceniService>();

            // The tile cache is one instance for the whole run, so tiles loaded before a logout
            // are still served to the next map until they are a day old.
            containerRegistry.RegisterSingleton<ITileCache, TileCache>();
            // MapManager se neregistruje: drží body přihlášeného uživatele, každá nová mapa (po odhlášení) dostane vlastní
            containerRegistry.RegisterInstance<IMapper>(new MapperConfiguration(c => c.AddProfile<MappingProfile>()).CreateMapper());

            // Registered under its class name, which is the key passed to RequestNavigate.
            containerRegistry.RegisterForNavigation<MainView>();
        }

        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
            moduleCatalog.AddModule<LoginAndRegistrationModule>();
            moduleCatalog.AddModule<MapModule>();
        }

        protected override void OnInitialized()
        {
            // base.OnInitialized shows the shell window before the first navigation is requested.
            base.OnInitialized();
            Container.Resolve<IRegionManager>().RequestNavigate("MainRegion", "LoginAndRegistrationView");
        }
    }
}
