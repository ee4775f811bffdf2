/*
 * Maps name-existence replies: the bulk form lists one DuplicateItem per name, while the single
 * form holds one Duplicates entry whose duplicate_of is a component Data.
 */
using System;
using System.Collections.Generic;
using PLM_CAD.Core.Web.Models.Json.v1.ComponentsResponse.ComponentResponse;

namespace PLM_CAD.Core.Web.Models.Json.v1.NameExistBulkResponse
{
    public class NameExistBulkResponse
    {
        public Boolean success { get; set; }
        public List<DuplicateItem> data { get; set; }
    }

    public class DuplicateItem
    {

        public bool alreadyExist;
        public string name;
        /// <summary>
        /// Declared dynamic, so Json.NET keeps whatever JSON arrives here as a JSON token and
        /// member access is resolved only at run time.
        /// </summary>
        public dynamic duplicate_of;
    }
    public class NameExistResponse
    {
        public Boolean success { get; set; }
        public Duplicates data { get; set; }
    }
    public class Duplicates{
            public  bool exist;
            public string name;
            public Data duplicate_of;
    }
}
