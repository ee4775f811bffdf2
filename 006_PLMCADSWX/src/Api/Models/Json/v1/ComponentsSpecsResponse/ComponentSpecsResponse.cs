/*
 * Spec list response for a category. Data holds the spec names, a required list under options, and
 * the category code; the wrapper adds success and errors.
 */
using PLM_CAD.Core.Web.Models.Json.v1;
using System.Collections.Generic;

namespace PLM_CAD_SWX.Api.Models.Json.v1.ComponentsSpecsResponse
{
    public class Options
    {
        public List<string> required { get; set; }
    }

    public class Data
    {
        public List<string> names { get; set; }
        public Options options { get; set; }
        public string categoryCode { get; set; }
    }

    public class RootObject : IRootObject
    {
        public bool success { get; set; }
        public Data data { get; set; }
        public List<Error> errors { get; set; }
    }
}
