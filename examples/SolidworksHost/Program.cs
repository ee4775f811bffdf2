// The SOLIDWORKS host's part for the add-in (006), played with the stand-in application of
// stubs/SolidWorks.Interop (not the CAD program): a part is open, the add-in is connected, its task
// pane is shown in a window, and the add-in is disconnected when the window closes.
using System;
using System.IO;
using System.Windows.Forms;
using PLM_CAD_SWX.Application;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SolidworksHost
{
    public static class Program
    {
        [STAThread]
        public static int Main()
        {
            using (Examples.CloudApiConfig.Start())
            {
                var app = new SldWorks();
                app.NewDocument(swDocumentTypes_e.swDocPART, Path.Combine(Path.GetTempPath(), "Bracket.SLDPRT"));
                var addIn = new AddInContext();
                if (!addIn.ConnectToSW(app, 1))
                {
                    Console.WriteLine("ConnectToSW returned false: the add-in did not start.");
                    return 1;
                }
                var pane = (Control)app.TaskpaneViews[0].Control;
                pane.Dock = DockStyle.Fill;
                var window = new Form { Text = "Cynovia task pane", Width = 500, Height = 700 };
                window.Controls.Add(pane);
                System.Windows.Forms.Application.Run(window);
                Console.WriteLine("DisconnectFromSW: " + addIn.DisconnectFromSW());
                return 0;
            }
        }
    }
}
