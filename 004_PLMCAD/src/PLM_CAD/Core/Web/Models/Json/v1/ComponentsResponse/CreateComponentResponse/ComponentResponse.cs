/*
 * Maps the reply to creating a component: success, errors, an _id and a string data payload, all
 * at the top level.
 */
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.ComponentsResponse.CreateComponentResponse
{
    public class ComponentResponse : IRootObject
    {
        public string _id { get; set; }
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        public string data { get; set; }
    }
}
