/*
 * Maps a categories reply whose data is a list of Option entries, each with a code, several name
 * forms, a type and a flag for whether it is allowed in parts and assemblies.
 */
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.CategoriesResponse
{
    public class Option
    {
        public string code { get; set; }
        public string name { get; set; }
        public string shortName { get; set; }
        public string displayNameWithPrefix { get; set; }
        public string type { get; set; }
        public bool isAllowedInPartAndAssembly { get; set; }
    }

    public class RootObject : IRootObject
    {
        public bool success { get; set; }
        public List<Option> data { get; set; }
        public List<Error> errors { get; set; }
    }
}
