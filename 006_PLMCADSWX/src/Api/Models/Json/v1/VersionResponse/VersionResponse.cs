/*
 * Version check response: Data holds a MustUpdate flag and a Version string; all property names
 * here are PascalCase.
 */
using PLM_CAD.Core.Web.Models.Json.v1;

namespace PLM_CAD_SWX.Api.Models.Json.v1.VersionResponse
{
    public class VersionResponse
    {
        public bool Success { get; set; }
        public Data Data { get; set; }
    }
    public class Data
    {
        public bool MustUpdate { get; set; }
        public string Version { get; set; }
    }
}
