/*
 * Initializes user settings from a generated User and defines the FileType values used by the
 * export and release file lists.
 */
using GraphQLCodeGen.Types;

namespace PLM_CAD.Core.Models.Settings
{
    public interface IUserSettings
    {
        void Initialize(GraphQLCodeGen.Types.User user);
    }

    public enum FileType
    {
        Pdf,
        Step,
        Parasolid
    }
}
