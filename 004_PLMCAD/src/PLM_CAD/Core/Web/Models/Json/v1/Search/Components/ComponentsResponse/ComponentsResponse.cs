/*
 * Maps a component search reply: RootObject wraps data that holds a page of results and a count,
 * while ResultInBulk puts the result list directly under data.
 */
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.Search.Components.ComponentsResponse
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
        /// Typed as object so the created value keeps whatever JSON type arrives; callers must
        /// check its runtime type before using it.
        /// </summary>
        public object created { get; set; }
    }
    public class Data
    {
        public List<Result> results { get; set; }
        public int count { get; set; }
    }
    public class RootObject : IRootObject
    {
        public List<Error> errors { get; set; }
        public bool success { get; set; }
        public Data data { get; set; }
    }
    /// <summary>
    /// Used when the server returns the matches as a bare array under data, with no count.
    /// </summary>
    public class ResultInBulk : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        public List<Result> data { get; set; }

    }
}
