/*
 * Component factory that also exposes the running SOLIDWORKS application instance.
 */
using SolidWorks.Interop.sldworks;
using PLM_CAD.Core.Factories;

namespace PLM_CAD_SWX.Factories {
    public interface ISolidworksComponentFactory : IComponentFactory {
        SldWorks SOLIDWORKS { get; }
    }
}
