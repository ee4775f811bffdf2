/*
 * Typed variables object for the userById query; its id property binds $id.
 */
using GraphQLCodeGen.Types;
using Newtonsoft.Json;
using NLog;
using RestSharp;

namespace Cynovia.GraphQl.Client
{
    public class UserByIdInput
    {
        public string id { get; set; }
    }
}
