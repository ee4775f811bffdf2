using GraphQL;

namespace Cynovia.GraphQl.Client.Extensions
{
    public static class GraphQLRequestExtensions
    {
        /// <summary>
        /// Reads the property named "input" from the anonymous Variables object by reflection, then
        /// casts it. Variables without an input property throw at run time.
        /// </summary>
        public static T GetInputValue<T>(this GraphQLRequest request)
        {
            //the unknown type or generic class or whatever this is
            // only has the "different" property that's the input variable
            //all other values are always the same
            return (T) request.Variables.GetType().GetProperty("input").GetValue(request.Variables);
        }
    }
}
