using PLM_CAD.Core.Models.Pdm;

namespace SolidworksAdvancedPDMAdd_In
{
    /// <summary>
    /// A file of the SOLIDWORKS PDM vault, as the core sees a PDM file.
    /// </summary>
    public interface ISolidworksPdmFile : IPdmFile
    {
    }
}
