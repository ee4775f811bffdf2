using PLM_CAD.Core.Models.Components;

namespace PLM_CAD_SWX {
    /// <summary>
    /// Component manager of the SolidWorks add-in. Listing it on the manager re-implements
    /// IComponentManager, so callers of the interface reach the manager's own EventsAttached,
    /// DettachEventHandlers and RefreshPlugin rather than the base class's.
    /// </summary>
    public interface ISolidworksComponentManager : IComponentManager {
    }
}
