/*
 * Registers the map module's views for Prism region navigation and four dialog views for the
 * dialog service. Prism calls RegisterTypes when the module loads, and then OnInitialized, which
 * does nothing here.
 */
using Alriren.Modules.Map.ViewModels;
using Alriren.Modules.Map.Views;

using Prism.Ioc;
using Prism.Modularity;

using System.Runtime.Versioning;


namespace Alriren.Modules.Map
{
    /// <summary>
    /// Tells the platform compatibility analyzer that this module is supported only on Windows 10
    /// build 19041 or later, so calls into it that lack that platform check raise warnings.
    /// </summary>
    [SupportedOSPlatform("windows10.0.19041.0")]
    public class MapModule : IModule
    {
        /// <summary>
        /// Left empty, so loading the module puts nothing into any region by itself.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {


        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // With no explicit name, each view is keyed by its class name, so renaming a class
            // changes the navigation key callers must use.
            containerRegistry.RegisterForNavigation<MapView>();
            containerRegistry.RegisterForNavigation<MapControlView>();
            containerRegistry.RegisterForNavigation<VyhodnoceniSetupView>();
            containerRegistry.RegisterForNavigation<AnalysisControlView>();
            containerRegistry.RegisterForNavigation<AnalysisView>();
            containerRegistry.RegisterForNavigation<UsekDetailView>();
            containerRegistry.RegisterForNavigation<UsekDetailControlPanelView>();
            containerRegistry.RegisterForNavigation<MojeVyhodnoceniView>();
            containerRegistry.RegisterForNavigation<UsekListControlPanelView>();
            containerRegistry.RegisterForNavigation<UsekListView>();
            containerRegistry.RegisterForNavigation<LokalitaListView>();
            containerRegistry.RegisterForNavigation<ObjektListView>();

            // Dialogs come from the Dialogs.Views namespace and are likewise keyed by class name.
            containerRegistry.RegisterDialog<Dialogs.Views.GenerateSestavaDialog>();
            containerRegistry.RegisterDialog<Dialogs.Views.InputUsekInfoDialog>();
            containerRegistry.RegisterDialog<Dialogs.Views.CreateSectionDialog>();
            containerRegistry.RegisterDialog<Dialogs.Views.CancellationsPreviewDialog>();
        }
    }
}
