/*
 * Bare response with a success flag and a string data value.
 */
using PLM_CAD.Core.Web.Models.Json.v1;

namespace PLM_CAD_SWX.Api.Models.Json.v1.GenericResponse
{
    public class GenericResponse
    {
        public bool success { get; set; }
        public string data { get; set; }
    }
}
