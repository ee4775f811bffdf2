/*
 * Prism module that sets up the main window's views: its constructor registers the shell-wide
 * singletons and OnInitialized maps each named region to a factory for its default view. Regions
 * and container come in through constructor injection and are kept for the later Resolve call.
 */
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using PLM_CAD.Core.ViewModels;
using PLM_CAD.Core.ViewModels.Header;
using PLM_CAD.Core.Views;
using Unity;

namespace PLM_CAD.Core.Models.Modules
{
    public class UIModule : IModule
    {
        private readonly IRegionManager RegionManager;
        private readonly IUnityContainer Container;

        /// <summary>
        /// The constructor takes the concrete RegionManager class, not the IRegionManager
        /// interface.
        /// </summary>
        public UIModule(RegionManager regionManager, IUnityContainer container)
        {
            RegionManager = regionManager;
            Container = container;
            // One login view, header search bar, tab control and PDM check-in/out for the whole
            // shell: every view model that resolves them shares their state.
            Container.RegisterSingleton<Login>();
            Container.RegisterSingleton<HeaderSearchBarViewModel>();
            Container.RegisterSingleton<MainViewTabControlViewModel>();
            Container.RegisterSingleton<PDMCheckInButtonViewModel>();
            Container.RegisterSingleton<PDMCheckOutButtonViewModel>();
        }

        /// <summary>
        /// Empty; all the setup runs in the constructor and in OnInitialized.
        /// </summary>
        public void Initialize()
        {
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
            // Region mappings are made only after the module is initialized, once its constructor
            // has registered the singletons those views rely on.
            Resolve();
        }

        public void Resolve()
        {
            //Populate the default "slots" of the main gui with the default views.

            RegionManager.RegisterViewWithRegion("PartViewRegion", () => Container.Resolve<PartView>());
            // Each call stores a factory, and Prism creates the view only when a region of that
            // name shows up in the UI.
            RegionManager.RegisterViewWithRegion("GridViewRegion", () => Container.Resolve<GridView>());
            // Both Login and Main are added to ContentRegion, in this order; the region's own
            // control decides which of them is shown.
            RegionManager.RegisterViewWithRegion("ContentRegion", () => Container.Resolve<Login>());
            RegionManager.RegisterViewWithRegion("ContentRegion", () => Container.Resolve<Main>());
            // The same popup view types each serve two regions, one plain and one with the Part
            // suffix.
            RegionManager.RegisterViewWithRegion("SaveAsRevisionPopupRegion", () => Container.Resolve<SaveAsRevisionPopup>());
            RegionManager.RegisterViewWithRegion("SaveAsRevisionPopupPartRegion", () => Container.Resolve<SaveAsRevisionPopup>());
            RegionManager.RegisterViewWithRegion("RevisionControlPopupRegion", () => Container.Resolve<RevisionControlPopup>());
            RegionManager.RegisterViewWithRegion("RevisionControlPopupPartRegion", () => Container.Resolve<RevisionControlPopup>());
        }
    }
}
