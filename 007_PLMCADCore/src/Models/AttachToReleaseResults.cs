/*
 * Holds read-only outcome values: a success flag, error messages and the attached document count.
 */
using System.Collections.Generic;

namespace PLM_CAD.Core.Models
{
    public class AttachToReleaseResults
    {
        public bool WasSuccessful { get; }

        public List<string> ErrorMessages { get; }

        public int DocumentAttachmentCount { get; }
    }
}
