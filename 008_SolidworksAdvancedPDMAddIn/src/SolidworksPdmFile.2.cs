using PLM_CAD_SWX.Models.Documents;

namespace SolidworksAdvancedPDMAdd_In
{
    public partial class SolidworksPdmFile
    {
        /// <summary>
        /// The SOLIDWORKS document this vault file belongs to.
        /// </summary>
        public ISolidworksDocument Document { get; }

        /// <summary>
        /// The document is a vault file while the vault has a file for it.
        /// </summary>
        public void UpdateIsPdmFile()
        {
            IsPdmFile = EdmFile != null;
        }
    }
}
