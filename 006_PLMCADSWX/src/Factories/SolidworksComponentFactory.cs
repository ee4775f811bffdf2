/*
 * Component factory for the SOLIDWORKS add-in: it keeps the base ComponentFactory's
 * container-based construction and only adds the running SOLIDWORKS application object, exposed
 * through a settable property.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels;
using Unity;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models;
using SolidWorks.Interop.sldworks;

namespace PLM_CAD_SWX.Factories
{
    public class SolidworksComponentFactory : ComponentFactory, ISolidworksComponentFactory
    {
        public SldWorks SOLIDWORKS { get; set; }
        public SolidworksComponentFactory(IUnityContainer container, SldWorks sldWorks)
            : base(container)
        {
            SOLIDWORKS = sldWorks;
        }
    }
}
