// Stand-in for Prism (Prism.Unity.PrismApplication): Prism.Wpf and Prism.Core are not served here. Only the members the project calls.
using System.Windows;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Services.Dialogs;

[assembly: System.Windows.Markup.XmlnsDefinition("http://prismlibrary.com/", "Prism.Unity")]

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        protected IContainerProvider Container => ContainerLocator.Container;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var container = new UnityContainerExtension();
            ContainerLocator.Container = container;
            container.RegisterInstance<IContainerProvider>(container);
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            container.RegisterSingleton<IRegionManager, RegionManager>();
            container.RegisterSingleton<IDialogService, DialogService>();
            RegisterTypes(container);

            var catalog = new ModuleCatalog();
            ConfigureModuleCatalog(catalog);
            var modules = catalog.Modules.Select(t => (IModule)container.Resolve(t)).ToList();
            // Every module's RegisterTypes runs here, before CreateShell. Prism creates the shell
            // first and registers each module's types just before its OnInitialized.
            modules.ForEach(m => m.RegisterTypes(container));

            MainWindow = CreateShell();
            modules.ForEach(m => m.OnInitialized(container));
            OnInitialized();
        }

        protected abstract Window CreateShell();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog) { }

        protected virtual void OnInitialized() => MainWindow?.Show();
    }
}
