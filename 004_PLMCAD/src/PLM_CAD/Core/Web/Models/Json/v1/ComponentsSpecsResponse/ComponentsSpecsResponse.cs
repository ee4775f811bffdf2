/*
 * Maps a component-specs reply whose data gives a category code, the list of spec names for it,
 * and under options the names listed as required.
 */
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.ComponentsSpecsResponse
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
        public Boolean success { get; set; }
        public Data data { get; set; }
        public List<Error> errors { get; set; }
    }

}
