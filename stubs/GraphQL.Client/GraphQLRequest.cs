// Stand-in for the GraphQL.Client library (GraphQL.Primitives), which is not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using System.Collections.Generic;

namespace GraphQL
{
    /// <summary>
    /// A GraphQL request. It is a dictionary of the fields sent in the body, so serializing it
    /// gives the JSON the server reads: query, variables and operationName.
    /// </summary>
    public class GraphQLRequest : Dictionary<string, object>
    {
        public string Query
        {
            get => TryGetValue("query", out var value) ? value as string : null;
            set => this["query"] = value;
        }

        public object Variables
        {
            get => TryGetValue("variables", out var value) ? value : null;
            set => this["variables"] = value;
        }

        public string OperationName
        {
            get => TryGetValue("operationName", out var value) ? value as string : null;
            set => this["operationName"] = value;
        }
    }
}
