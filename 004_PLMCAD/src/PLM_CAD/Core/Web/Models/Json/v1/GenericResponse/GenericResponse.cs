/*
 * Maps a minimal reply: a success flag and string data, with no errors list.
 */
using System;

namespace PLM_CAD.Core.Web.Models.Json.v1.GenericResponse
{
    public class GenericResponse
    {
        public Boolean success { get; set; }

        public string data { get; set; }
    }
}
