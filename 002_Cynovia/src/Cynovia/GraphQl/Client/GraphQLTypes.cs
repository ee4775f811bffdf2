/*
 * IWrapper types each holding one typed result: a User, or an array of Component.
 */
namespace Cynovia.GraphQl.Client
{
    public class UserByIdResponseWrapper : IWrapper
    {
        public GraphQLCodeGen.Types.User UserById { get; set; }
    }
    
    public class ComponentsByIdsResponseWrapper : IWrapper
    {
        public GraphQLCodeGen.Types.Component[] ComponentsByIds { get; set; }
    }
}
