/*
 * Maps an image reply whose data payload is one string, next to the success flag and errors.
 */
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.ImagesResponse
{
    public class ImagesResponse : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        public string data { get; set; } // 64 string image
    }
}
