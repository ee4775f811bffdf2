// Stand-in for the CAD program's interop assemblies (namespace SolidWorks.Interop.swpublished), not
// the real library: the add-in interface as AddInContext implements it.
namespace SolidWorks.Interop.swpublished
{
    /// <summary>The host calls ConnectToSW with itself and a session cookie when it loads an add-in.</summary>
    public interface SwAddin
    {
        bool ConnectToSW(object ThisSW, int Cookie);
        bool DisconnectFromSW();
    }
}
