/*
 * Prism module that builds on the core module's registrations. It adds the SOLIDWORKS-specific
 * settings, component factory, component manager and component repository to the container, each
 * as a singleton, so every resolve of an interface shares one instance.
 */
using PLM_CAD_SWX.Models.Settings;
using Prism.Ioc;
using PLM_CAD.Core.Models.Modules;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD_SWX.Models.Documents;
using PLM_CAD_SWX.Factories;
using PLM_CAD.Core.Models.Components;

namespace PLM_CAD_SWX.Application.Modules
{
    public class SolidworksCoreModule : CoreModule
    {
        public override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // These registrations come after the base call. For any of these interfaces the base
            // also maps, the later mapping here is the one resolved.
            base.RegisterTypes(containerRegistry);
            containerRegistry.RegisterSingleton<IApplicationSettings, SolidworksSettings>();
            containerRegistry.RegisterSingleton<ISolidworksComponentFactory, SolidworksComponentFactory>();
            containerRegistry.RegisterSingleton<IComponentManager, SolidworksComponentManager>();
            containerRegistry.RegisterSingleton<IComponentRepo, SolidworksComponentRepo>();
        }
    }
}
