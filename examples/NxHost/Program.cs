// NX's part for the plug-in (005), played with the stand-in session of stubs/NXOpen (not the CAD
// program): a part is open, the plug-in is started, it is given the window it waits for, the
// dispatcher runs, and the plug-in is unloaded when the window closes.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Threading;
using NXOpen;

namespace NxHost
{
    public static class Program
    {
        [STAThread]
        public static int Main()
        {
            using (Examples.CloudApiConfig.Start())
            {
                var path = Path.Combine(Path.GetTempPath(), "bracket.prt");
                new Part(path);
                Session.GetSession().Parts.OpenActiveDisplay(path, DisplayPartOption.AllowAdditional, out _);
                // The plug-in takes the library that adds its window from this variable: here, this program.
                Environment.SetEnvironmentVariable("CYNOVIA_NX_RESOURCE_MANAGER", Assembly.GetExecutingAssembly().Location);
                PLM_CAD_NX.Program.Startup();
                if (Environment.GetEnvironmentVariable("CynoviaNXHandle") == null)
                {
                    Console.WriteLine("No window was added for the plug-in (see the plug-in's message).");
                    return 1;
                }
                try
                {
                    Dispatcher.Run();
                }
                catch (Exception e)
                {
                    var error = e.InnerException ?? e;
                    Console.WriteLine($"The plug-in stopped: {error.GetType().Name}: {error.Message}");
                    return 1;
                }
                PLM_CAD_NX.Program.UnloadLibrary("");
                return 0;
            }
        }

        /// <summary>
        /// What NX's resource manager does: adds the window the plug-in fills and names its handle in
        /// CynoviaNXHandle. Closing the window ends the dispatcher.
        /// </summary>
        public static void addCynoviaWindow()
        {
            var window = new Form { Text = "Cynovia", Width = 500, Height = 700 };
            var dispatcher = Dispatcher.CurrentDispatcher;
            window.FormClosed += (s, e) => dispatcher.InvokeShutdown();
            window.Show();
            Environment.SetEnvironmentVariable("CynoviaNXHandle", window.Handle.ToString("X"));
        }
    }
}
