using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.Settings;
using System.Collections.Generic;

namespace PLM_CAD.Core.Models.Release
{
    /// <inheritdoc />
    public class SaveInput : ISaveInput
    {
        /// <inheritdoc />
        public CADProgram Vendor { get; set; }

        /// <inheritdoc />
        public bool ShouldIncludeProductionFiles { get; set; }

        /// <inheritdoc />
        public bool ShouldIncludeSourceFiles { get; set; }

        /// <inheritdoc />
        public FileExportLevel FileExportLevel { get; set; }

        /// <inheritdoc />
        public List<FileType> FileExportTypes { get; set; }

        /// <inheritdoc />
        public IEnumerable<IDocumentReleaseInfo> DocumentRevisions{ get; set; }
    }
}
