using System;

namespace PLM_CAD.Core.Web.Models.Json.v1.VersionResponse
{
    /// <summary>
    /// Uses PascalCase names, so matching relies on Newtonsoft's default case-insensitive property
    /// lookup.
    /// </summary>
    public class VersionResponse
    {
        public bool Success { get; set; }
        public Data Data { get; set; }
    }
    public class Data
    {
        /// <summary>
        /// If Latest Plugin has already been uploaded
        /// </summary>
        public bool MustUpdate { get; set; }
        /// <summary>
        /// Plugin current version
        /// </summary>
        public string Version { get; set; }
    }
}
