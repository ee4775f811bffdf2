/*
 * Maps a document reply with a success flag, an errors list and a single string data payload.
 */
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.DocumentResponse.DocumentResponse
{
    public class DocumentResponse : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        public string data { get; set; }
    }
}
