/*
 * Image call response with a success flag, an errors list and a single string in data.
 */
using Newtonsoft.Json.Linq;
using PLM_CAD.Core.Web.Models.Json.v1;
using System.Collections.Generic;

namespace PLM_CAD_SWX.Api.Models.Json.v1.ImagesResponse
{
    public class ImagesResponse : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        public string data { get; set; }
    }
}
