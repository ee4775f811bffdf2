/*
 * Prism module that registers the core services, mostly as container-wide singletons, when the
 * module loads. Prism calls RegisterTypes first, then OnInitialized once the container is built,
 * where application settings are resolved and initialized. PDM managers are registered twice by
 * name and once as the default IPdmManager mapping, so resolving that interface without a name
 * yields PdmManagerResolver. The last three services are registered as instances that are created
 * as soon as registration runs, not lazily on first use.
 */
using CommonServiceLocator;
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.MixPanel.Client;
using Cynovia.PlmApi.Client;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.PartAction;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.PullPartManager;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.Views;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;
using System.IO.Abstractions;
using Unity;

namespace PLM_CAD.Core.Models.Modules
{
    public class CoreModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
            // This runs after every module's RegisterTypes, so the settings can depend on any
            // service registered above.
            containerProvider.Resolve<IApplicationSettings>().Initialize();
        }

        /// <summary>
        /// Virtual, so a derived module can replace or extend these registrations.
        /// </summary>
        public virtual void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IFileSystem, FileSystem>();
            containerRegistry.RegisterSingleton<ICynoviaGraphQlClient, CynoviaGraphQlClient>();
            containerRegistry.RegisterSingleton<IUser, User.User>();
            containerRegistry.RegisterSingleton<IUserSettings, UserSettings>();
            containerRegistry.RegisterSingleton<ICompany, User.Company>();
            containerRegistry.RegisterSingleton<ICompanySettings, Settings.CompanySettings>();
            containerRegistry.RegisterSingleton<IPartActionManager, PartActionManager>();
            containerRegistry.RegisterSingleton<IFileManager, FileManager>();
            containerRegistry.RegisterSingleton<ILocalCacheManager, LocalCacheManager>();
            // Named registrations go straight to the Unity container, so a name can pick a
            // specific PDM manager next to the unnamed default.
            containerRegistry.GetContainer().RegisterSingleton<IPdmManager, CynoviaPdmManager>("CynoviaPdmManager");
            containerRegistry.GetContainer().RegisterSingleton<IPdmManager, CynoviaHostedPdmManager>("CynoviaHostedPdmManager");
            containerRegistry.RegisterSingleton<IPdmManager, PdmManagerResolver>();
            containerRegistry.RegisterSingleton<ICustomPropertiesManager, CustomPropertiesManager>();
            containerRegistry.RegisterSingleton<IPopupManager, PopupManager>();
            containerRegistry.RegisterSingleton<IModalFactory, ModalFactory>();
            containerRegistry.RegisterSingleton<IReleaseManager, ReleaseManager>();
            containerRegistry.RegisterSingleton<IPartActionManager, PartActionManager>();
            containerRegistry.RegisterSingleton<IEventAggregator, EventAggregator>();
            containerRegistry.RegisterSingleton<IMixPanelClient, MixPanelClient>();

            containerRegistry.RegisterSingleton<IPullPartManager, PullPartManager.PullPartManager>();

            var container = containerRegistry.GetContainer();
            // SearchManager is constructed here with the container itself, so it can resolve the
            // services registered above.
            container.RegisterInstance<ISearchManager>(new SearchManager(container));
            container.RegisterInstance<IGatewayClient>(new GatewayClient(true));
            container.RegisterInstance<IPlmApiClient>(new PlmApiClient());
        }
    }
}
