/*
 * Describes a company by its id and name, together with its settings, and is initialized from a
 * generated User.
 */
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Settings;

namespace PLM_CAD.Core.Models.User
{
    public interface ICompany
    {
        string Id { get; }

        string Name { get; }

        ICompanySettings Settings { get; }

        void Initialize(GraphQLCodeGen.Types.User user);
    }
}
