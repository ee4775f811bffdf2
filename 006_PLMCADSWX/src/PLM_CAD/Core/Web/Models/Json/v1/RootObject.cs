/*
 * Defines the basic JSON response shape of the v1 web API: a success flag and a list of error
 * messages. RootObject and RootObjectInBulk carry the same two members. Each offers CreateEmpty,
 * which builds a failed response holding one error that says the server response was empty.
 */
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1
{
    public class Error
    {
        public string message { get; set; }
    }

    public class RootObject : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }

        public static IRootObject CreateEmpty()
        {
            var emptyObject = new RootObject();
            emptyObject.success = false;
            // A freshly constructed object has a null errors list, so this branch always creates
            // the list here.
            if (emptyObject.errors == null)
            {
                emptyObject.errors = new List<Web.Models.Json.v1.Error>();
            }

            emptyObject.errors.Add(new Error { message = "Server response is empty." });
            return emptyObject;
        }

       
    }

    public class RootObjectInBulk : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        

        public static IRootObject CreateEmpty()
        {

            // Same steps as RootObject.CreateEmpty; only the runtime type of the result differs.
            var emptyObject = new RootObjectInBulk();
            emptyObject.success = false;
            if (emptyObject.errors == null)
            {
                emptyObject.errors = new List<Web.Models.Json.v1.Error>();
            }

            emptyObject.errors.Add(new Error { message = "Server response is empty." });
            return emptyObject;
        }
    }


}
