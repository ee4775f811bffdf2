/*
 * Pairs a configuration with a status and a revision string, all settable, for one document
 * release.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Enum_e;

namespace PLM_CAD.Core.Models.Release
{
    public interface IDocumentReleaseInfo
    {
        IConfiguration Config { get; set; }
        Status Status { get; set; }
        string Revision { get; set; }
    }
}
