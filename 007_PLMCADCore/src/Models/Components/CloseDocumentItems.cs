/*
 * A plain holder for the active document's path and the paths of other documents.
 */
using System.Collections.Generic;

namespace PLM_CAD.Core.Models.Components
{
    public class CloseDocumentItems
    {
        public string ActiveDocumentPath
        {
            get; set;
        }

        public IEnumerable<string> OtherDocumentPaths
        {
            get; set;
        }
    }
}
