using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.Components;

namespace PLM_CAD.Core.Models.Release
{
    /// <inheritdoc />
    public class DocumentReleaseInfo : IDocumentReleaseInfo
    {
        /// <inheritdoc />
        public IConfiguration Config { get; set; }

        /// <inheritdoc />
        public string Revision { get; set; }

        /// <inheritdoc />
        public Status Status { get; set; }
    }
}
