/*
 * Describes a user's id, names, email, PDM admin flag and settings. Every member is read-only, and
 * Initialize takes the generated User type.
 */
using PLM_CAD.Core.Models.Settings;
using GraphQLCodeGen.Types;

namespace PLM_CAD.Core.Models.User
{
    public interface IUser
    {
        IUserSettings Settings { get; }

        string Id { get; }

        string FirstName { get; }

        string LastName { get; }

        string Email { get; }

        bool IsPdmAdmin { get; }

        void Initialize(GraphQLCodeGen.Types.User user);
    }
}
