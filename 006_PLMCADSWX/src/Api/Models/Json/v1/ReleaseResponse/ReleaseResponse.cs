/*
 * Release-related responses. ReleaseResponse returns a string with errors. ReleaseRevisionResponse
 * returns an id and the createdRevisionsOfSWX string list. ChangeOrderResponse returns relId and
 * ecoId with errors. None of these implements IRootObject.
 */
using PLM_CAD.Core.Web.Models.Json.v1;
using System.Collections.Generic;

namespace PLM_CAD_SWX.Api.Models.Json.v1.ReleaseResponse
{
    public class ReleaseResponse
    {
        public bool success { get; set; }
        public string data { get; set; }
        public List<Error> errors { get; set; }
    }

    public class Data
    {
        public string _id { get; set; }
        public List<string> createdRevisionsOfSWX { get; set; }
    }

    public class ReleaseRevisionResponse
    {
        public bool success { get; set; }
        public Data data { get; set; }
    }

    public class ChangeOrderResponse
    {
        public bool success { get; set; }
        public ChangeOrder data { get; set; }
        public List<Error> errors { get; set; }
    }

    public class ChangeOrder
    {
        public string relId { get; set; }
        public string ecoId { get; set; }
    }
}
