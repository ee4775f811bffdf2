// The PDM host's part for the add-in (008), played with the vault stand-in of stubs/EdmLib (not the
// vault program): PDM runs the add-in inside SOLIDWORKS, whose add-in (006) holds the container the
// PDM add-in's commands read; PDM creates the add-in, asks for its hooks, then sends it the check-out
// and the workflow state change of a vault file.
using System;
using System.IO;
using EdmLib;
using PLM_CAD_SWX.Application;
using SolidWorks.Interop.sldworks;
using SolidworksAdvancedPDMAdd_In;

namespace PdmHost
{
    public static class Program
    {
        [STAThread]
        public static int Main()
        {
            using (Examples.CloudApiConfig.Start())
            {
                Console.WriteLine("SOLIDWORKS add-in connected: " + new AddInContext().ConnectToSW(new SldWorks(), 1));

                string folder = Path.Combine(Path.GetTempPath(), "PdmHostVault"), path = Path.Combine(folder, "Bracket.SLDPRT");
                var root = EdmVault5.CreateVault("PdmHostVault", folder);
                File.WriteAllText(path, "");
                root.AddFile2(0, path, out _, "", 0);
                var file = (EdmFile)root.GetFile("Bracket.SLDPRT");
                file.GetEnumeratorVariable("").SetVar("Part Number", "@", "910-00001");
                object state = "Under Editing";
                file.ChangeState(ref state, root.ID, "", 0, 0);
                Console.WriteLine($"Vault file {path}: {file.CurrentState.Name}, version {file.Version}");

                SolidworksPdmManager addIn;
                try
                {
                    addIn = new SolidworksPdmManager();
                }
                catch (Exception e)
                {
                    Console.WriteLine("PDM could not create the add-in: " + e.Message);
                    return 1;
                }
                var commands = new EdmCmdMgr();
                commands.Load(addIn, new EdmVault5());
                Console.WriteLine($"{commands.Info.mbsAddInName} hooks: {string.Join(", ", commands.Hooks)}");

                // Check-out: PDM locks the file, then tells the add-in.
                file.Lock(Environment.UserName, path);
                commands.Raise(EdmCmdType.EdmCmd_PostLock, new EdmCmdData { mbsStrData1 = path });
                Console.WriteLine($"Checked out by {file.LockedByUser.Name}");

                // Workflow state change: PDM tells the add-in before and after it moves the file.
                state = "Waiting for Approval";
                commands.Raise(EdmCmdType.EdmCmd_PreState, new EdmCmdData { mbsStrData1 = path, mbsStrData2 = (string)state });
                file.ChangeState(ref state, root.ID, "", 0, 0);
                commands.Raise(EdmCmdType.EdmCmd_PostState, new EdmCmdData { mbsStrData1 = path, mbsStrData2 = (string)state });
                Console.WriteLine($"State changed to {file.CurrentState.Name}");
                return 0;
            }
        }
    }
}
