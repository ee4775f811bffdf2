using PLM_CAD.Core.Models.Settings;

namespace PLM_CAD_SWX.Models.Settings {
    /// <summary>
    /// Application settings of the SolidWorks add-in.
    /// </summary>
    public interface ISolidworksSettings : IApplicationSettings {
    }
}
