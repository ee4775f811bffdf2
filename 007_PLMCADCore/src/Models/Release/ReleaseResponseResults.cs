/*
 * Reports a release outcome: success, whether a change order was created or updated, and failure
 * details.
 */
using System;

namespace PLM_CAD.Core.Models.Release
{
    public class ReleaseResponseResults
    {
        public bool WasSuccessful { get; set; }

        public bool ChangeOrderGenerated { get; set; }

        public bool UpdatedExistingChangeOrder { get; set; }

        public string FailureMessage { get; set; }

        public Exception Exception { get; set; }
    }
}
