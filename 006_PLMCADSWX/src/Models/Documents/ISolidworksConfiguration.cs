using PLM_CAD.Core.Models.Components;

namespace PLM_CAD_SWX.Models.Documents {
    /// <summary>
    /// Configuration of a SolidWorks document; its metadata holds the file's custom properties.
    /// </summary>
    public interface ISolidworksConfiguration : IConfiguration {
    }
}
