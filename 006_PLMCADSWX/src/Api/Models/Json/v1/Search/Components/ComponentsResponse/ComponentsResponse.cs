/*
 * Component search responses. RootObject nests a results list and a count under data, while
 * ResultInBulk puts a flat list of results directly in data. Each Result summarizes one component:
 * id, cpn and cpnVariant, category, name, company, library, description, revision, status and eid.
 */
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Suppliers;
using PLM_CAD.Core.Web.Models.Json.v1;
using System.Collections.Generic;

namespace PLM_CAD_SWX.Api.Models.Json.v1.Search.Components.ComponentsResponse
{
    public class Result
    {
        public string _id { get; set; }
        public string cpn { get; set; }
        public string category { get; set; }
        public string name { get; set; }
        public string company { get; set; }
        public string library { get; set; }
        public string cpnVariant { get; set; }
        public string description { get; set; }
        public string revision { get; set; }
        public string status { get; set; }
        public string eid { get; set; }
        /// <summary>
        /// created is typed object, so whatever JSON value arrives is kept without conversion to a
        /// fixed type.
        /// </summary>
        public object created { get; set; }
    }

    public class Data
    {
        public List<Result> results { get; set; }
        /// <summary>
        /// count arrives separately from results and is not checked against the list's length here.
        /// </summary>
        public int count { get; set; }
    }

    public class RootObject : IRootObject
    {
        public List<Error> errors { get; set; }
        public bool success { get; set; }
        public Data data { get; set; }
    }

    public class ResultInBulk : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        public List<Result> data { get; set; }
    }


}
