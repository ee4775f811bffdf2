using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1
{
    /// <summary>
    /// Element type of every errors list in this namespace and its sub-namespaces; only message is
    /// read from the reply.
    /// </summary>
    public class Error
    {
        public string message { get; set; }
    }

    public class RootObject : IRootObject
    {
        public Boolean success { get; set; }
        public List<Error> errors { get; set; }

        /// <summary>
        /// If the response is null, create an empty root model to avoid the NRE
        /// </summary>
        public static IRootObject CreateEmpty()
        {
            // A new instance always starts with errors null, so the check below always allocates
            // the list.
            RootObject emptyObj = new RootObject();
            emptyObj.success = false;
            if (emptyObj.errors == null)
            {
                emptyObj.errors = new List<Error>();
            }
            // Callers get success false with exactly one error, so error display code can index
            // errors[0] without a null check.
            emptyObj.errors.Add(new Error { message = "Server response is empty." });

            return emptyObj;
        }
    }
    public class RootObjectInBulk : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }

        /// <summary>
        /// If the response is null, create an empty root model to avoid the NRE
        /// </summary>
        public static IRootObject CreateEmpty()
        {
            // Same reply shape as RootObject, kept as a separate type so bulk callers get their
            // own empty fallback.
            RootObjectInBulk emptyObj = new RootObjectInBulk();
            emptyObj.success = false;
            if (emptyObj.errors == null)
            {
                emptyObj.errors = new List<Error>();
            }
            emptyObj.errors.Add(new Error { message = "Server response is empty." });

            return emptyObj;
        }
    }
}
