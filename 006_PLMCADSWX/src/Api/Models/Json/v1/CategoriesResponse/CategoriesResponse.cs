/*
 * Category list response with a success flag, errors and a list of options; each option carries a
 * code, name variants, a type and a flag for whether it may be used in parts and assemblies.
 */
using PLM_CAD.Core.Web.Models.Json.v1;
using System.Collections.Generic;

namespace PLM_CAD_SWX.Api.Models.Json.v1.CategoriesResponse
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
