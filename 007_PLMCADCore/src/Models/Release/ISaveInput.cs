/*
 * Carries the options for one save: the CAD program, whether production and source files are
 * included, the export level, the export file types and a revision for each document.
 */
using System.Collections.Generic;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Enum_e;

namespace PLM_CAD.Core.Models.Release
{
    public interface ISaveInput
    {
        CADProgram Vendor { get; set; }

        bool ShouldIncludeProductionFiles { get; set; }

        bool ShouldIncludeSourceFiles { get; set; }

        FileExportLevel FileExportLevel { get; set; }

        List<FileType> FileExportTypes { get; set; }

        IEnumerable<IDocumentReleaseInfo> DocumentRevisions { get; set; }
    }
}
