/*
 * Maps a revision check: data reports isValid, a message and its own list of error strings, which
 * is separate from the envelope's Error list. ValidateRevisionInput holds the _id, revision and
 * status fields.
 */
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.ValidateRevisionResponse
{
    public class ValidateRevisionResponse:IRootObject
    {
        public bool success { get; set; }
        public ValidateRevisionData data { get; set; }
        public List<Error> errors { get; set; }
    }  
    public class ValidateRevisionData
    {
        public string message { get; set; }

        public bool isValid { get; set; }

        public List<string> errors { get; set; }
    }
    public class ValidateRevisionInput
    {
        public string _id { get; set; }

        public string revision { get; set; }

        public string status { get; set; }
    }
}
