using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Modules;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD_NX.Factories;
using PLM_CAD_NX.Models;
using PLM_CAD_NX.Models.Settings;
using Prism.Ioc;

namespace PLM_CAD_NX.Application.Modules
{
    public class NxCoreModule : CoreModule
    {
        /// <summary>
        /// The core's services first, then the NX ones for the interfaces the core leaves to the
        /// CAD program.
        /// </summary>
        public override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            base.RegisterTypes(containerRegistry);
            containerRegistry.RegisterSingleton<IApplicationSettings, NxSettings>();
            containerRegistry.RegisterSingleton<IComponentFactory, NxComponentFactory>();
            containerRegistry.RegisterSingleton<IComponentManager, NxComponentManager>();
            containerRegistry.RegisterSingleton<IComponentRepo, NxComponentRepo>();
        }
    }
}
