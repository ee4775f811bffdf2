/*
 * Flattens server-side GraphQL errors into one display string. Each entry in response.Errors that
 * carries a responseJson extension gives exactly one message, and the messages are joined with " ,
 * ". Entries without that extension are dropped. Query and Mutation responses get identical copies
 * of the same logic.
 */
using System.Collections.Generic;
using System.Linq;
using GraphQL;
using GraphQLCodeGen.Types;

namespace Cynovia.GraphQl.Client.Extensions
{
    public static class GraphqlResponseExtensions
    {
        public static string GetErrorMessages(this GraphQLResponse<Query> response)
        {
            var errorList = new List<string>();
            foreach (var err in response.Errors)
            {
                if (err.Extensions != null && err.Extensions.ContainsKey("responseJson"))
                {
                    // Stays "Unknown error." when responseJson has neither a message key nor any
                    // dictionary inside errors.
                    var errMessage = "Unknown error.";
                    //Error from server
                    var serverErrs = err.Extensions["responseJson"] as Dictionary<string, object>;
                    // A top-level message takes precedence; the errors list is read only when
                    // message is absent.
                    if (serverErrs.ContainsKey("message"))
                    {
                        errMessage = serverErrs["message"] as string;
                    }
                    else if (serverErrs.ContainsKey("errors"))
                    {
                        var errors = serverErrs["errors"] as IEnumerable<object>;
                        // Each dictionary overwrites errMessage, so only the last one's message
                        // survives: errors [A, B] add just B.
                        foreach (var errorDict in errors)
                        {
                            var serverError = errorDict as Dictionary<string, object>;
                            if (serverError != null)
                            {
                                errMessage = serverError["message"] as string;
                            }
                        }
                    }
                    errorList.Add(errMessage);
                }
            }
            // Two collected messages A and B give "A , B"; no collected messages give an empty
            // string.
            return string.Join(" , ", errorList);
        }

        /// <summary>
        /// Mirrors the Query overload line for line, for Mutation responses.
        /// </summary>
        public static string GetErrorMessages(this GraphQLResponse<Mutation> response)
        {
            var errorList = new List<string>();
            foreach (var err in response.Errors)
            {
                if (err.Extensions != null && err.Extensions.ContainsKey("responseJson"))
                {
                    var errMessage = "Unknown error.";
                    //Error from server
                    var serverErrs = err.Extensions["responseJson"] as Dictionary<string, object>;
                    if (serverErrs.ContainsKey("message"))
                    {
                        errMessage = serverErrs["message"] as string;
                    }
                    else if (serverErrs.ContainsKey("errors"))
                    {
                        var errors = serverErrs["errors"] as IEnumerable<object>;
                        foreach (var errorDict in errors)
                        {
                            var serverError = errorDict as Dictionary<string, object>;
                            if (serverError != null)
                            {
                                errMessage = serverError["message"] as string;
                            }
                        }
                    }
                    errorList.Add(errMessage);
                }
            }
            return string.Join(" , ", errorList);
        }
    }
}
