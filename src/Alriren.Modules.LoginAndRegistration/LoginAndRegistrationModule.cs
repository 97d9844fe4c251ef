/*
 * Registers the outer login view and its two child views with the Prism container for navigation,
 * so that the view names passed to RequestNavigate elsewhere resolve to these types. Module
 * initialization does nothing.
 */
using Alriren.Modules.LoginAndRegistration.Views;
using Prism.Ioc;
using Prism.Modularity;

namespace Alriren.Modules.LoginAndRegistration
{
    public class LoginAndRegistrationModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<LoginAndRegistrationView>();
            containerRegistry.RegisterForNavigation<LoginView>();
            containerRegistry.RegisterForNavigation<RegistrationView>();
        }
    }
}
