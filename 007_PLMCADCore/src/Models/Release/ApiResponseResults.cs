/*
 * Carries the outcome of an API call: success flag, failure text and exception.
 */
using System;

namespace PLM_CAD.Core.Models.Release
{
    public class ApiResponseResults
    {
        public bool WasSuccessful { get; set; }

        public string FailureMessage { get; set; }

        public Exception Exception { get; set; }
    }
}
