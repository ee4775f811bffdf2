// Stand-in for the CAD program's NX Open API (the user-function session and the object manager); it is not the real library.
// Only the members this repo's callers use, written from those callers.
using NXOpen.Utilities;

namespace NXOpen.UF
{
    public class UFSession
    {
        private static readonly UFSession ufSession = new UFSession();
        private readonly NXObjectManager objectManager = new NXObjectManager();

        public static UFSession GetUFSession() => ufSession;

        public NXObjectManager GetObjectManager() => objectManager;
    }
}

namespace NXOpen.Utilities
{
    /// <summary>The session's object manager; the callers only hand it on.</summary>
    public class NXObjectManager
    {
    }
}
