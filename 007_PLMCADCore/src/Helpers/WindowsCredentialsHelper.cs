/*
 * Stores, reads and deletes Windows credentials through the CredentialManagement library, each
 * keyed by a target name. A lookup that fails to load returns null instead of a UserPass, and
 * saving and removing pass on the library's bool result as success or failure.
 */
using CredentialManagement;
using PLM_CAD.Core.Models.User;



namespace PLM_CAD.Core.Helpers
{
    class WindowsCredentialsHelper
    {
        public WindowsCredentialsHelper()
        {

        }
    }

    public static class CredentialUtil
    {
        public static UserPass GetCredential(string target)
        {
            var cred = new Credential { Target = target };
            if (!cred.Load())
                return null;

            return new UserPass(cred.Username, cred.Password);
        }

        public static bool SetCredentials(string target, string username, string password, PersistanceType persistenceType)
        {
            var cred = new Credential { Target = target, Username = username, Password = password, PersistanceType = persistenceType};
            return cred.Save();
        }

        public static bool RemoveCredentials(string target)
        {
            var cred = new Credential { Target = target };
            return cred.Delete();
        }

    }
}
