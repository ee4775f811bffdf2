/*
 * Name-existence check responses. The bulk form returns one DuplicateItem per name, with
 * alreadyExist and an untyped duplicate_of. The single form returns exist and a duplicate_of typed
 * as a full component record.
 */
using PLM_CAD.Core.Web.Models.Json.v1;
using System.Collections.Generic;

namespace PLM_CAD_SWX.Api.Models.Json.v1.NameExistBulkResponse
{
    public class NameExistBulkResponse
    {
        public bool success { get; set; }
        public List<DuplicateItem> data { get; set; }
    }

    public class DuplicateItem
    {
        public bool alreadyExist;
        public string name;
        public object duplicate_of;
    }

    public class NameExistResponse
    {
        public bool success { get; set; }
        public Duplicates data { get; set; }
    }

    public class Duplicates
    {
        public bool exist;
        public string name;
        public Models.Json.v1.ComponentsResponse.ComponentResponse.Data duplicate_of;
    }
}
