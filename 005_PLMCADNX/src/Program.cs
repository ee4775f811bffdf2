/*
 * Holds the entry points NX calls to load and unload the plugin. Startup or ufsta captures the NX
 * session objects and runs a method in the library named by an environment variable to add the
 * plugin window. It then starts a two-second DispatcherTimer. Each tick reads a window handle from
 * another environment variable; once that handle is a live window, the tick stops the timer and
 * builds and runs the BootStrapper. UnloadLibrary disposes the login view's WebView2 and the DI
 * container.
 */
using System;
using PLM_CAD_NX.Application;
using NXOpen.UF;
using NXOpen;
using NXOpen.Utilities;
using System.Windows.Threading;

namespace PLM_CAD_NX
{
    public static class Program
    {
        public static Session theSession;
        public static NXOpen.UI theUI;
        private static UFSession ufSession;
        private static NXObjectManager objectManager;
        public static UFSession theUfSession;
        public static bool isDisposeCalled;
        private static BootStrapper Application;
        static DispatcherTimer startTimer;
        public static ListingWindow lw;

        // This is the main entry point to the NX plugin
        public static int Main(string[] args)
        {
            // Does nothing; startup happens in Startup or ufsta.
            return 0;
        }

        public static int Startup()
        {
            Int32 startupSuccessful = 0;
            try
            {
                theSession = Session.GetSession();
                theUI = UI.GetUI();
                ufSession = UFSession.GetUFSession();
                objectManager = ufSession.GetObjectManager();
                var resourceManager = Environment.GetEnvironmentVariable(@"CYNOVIA_NX_RESOURCE_MANAGER");
                // Session.Execute loads the library at the path held in the environment variable
                // and calls the named method with no arguments.
                theSession.Execute(resourceManager, null, "addCynoviaWindow", new object[0]);
                startTimer = new DispatcherTimer();
                startTimer.Tick += startTimer_Tick;
                startTimer.Interval = TimeSpan.FromSeconds(2.0);
                startTimer.Start();
                isDisposeCalled = false;
            }
            catch (NXOpen.NXException ex)
            {
                theUI.NXMessageBox.Show("UI Styler", NXMessageBox.DialogType.Error, ex.Message);
            }

            // Returns 0 both on success and when an NXException was caught and shown.
            return startupSuccessful;
        }

        // This is the main entry point to the NX plugin used when run as an embedded UF Standalone application
        public static Int32 ufsta()
        {
            // Performs the same steps as Startup.
            Int32 startupSuccessful = 0;
            try
            {
                theSession = Session.GetSession();
                theUI = UI.GetUI();
                ufSession = UFSession.GetUFSession();
                objectManager = ufSession.GetObjectManager();
                var resourceManager = Environment.GetEnvironmentVariable(@"CYNOVIA_NX_RESOURCE_MANAGER");
                theSession.Execute(resourceManager, null, "addCynoviaWindow", new object[0]);
                startTimer = new DispatcherTimer();
                startTimer.Tick += startTimer_Tick;
                startTimer.Interval = TimeSpan.FromSeconds(2.0);
                startTimer.Start();
                isDisposeCalled = false;
            }
            catch (NXOpen.NXException ex)
            {
                theUI.NXMessageBox.Show("UI Styler", NXMessageBox.DialogType.Error, ex.Message);
            }

            return startupSuccessful;
        }

        

        /// <summary>
        /// Polls every 2 seconds until the handle in CynoviaNXHandle names a live window, then
        /// stops itself so the bootstrapper runs once.
        /// </summary>
        static void startTimer_Tick(object sender, EventArgs e)
        {
            // The variable holds the handle as hexadecimal text parsed in base 16, so "1A2B" gives
            // 6699; an unset variable parses to 0.
            IntPtr nxTopHandle = new IntPtr(Convert.ToInt32(Environment.GetEnvironmentVariable("CynoviaNXHandle"), 16));
            if (!ImportedMethods.IsWindow(nxTopHandle))
            {
                return;
            }

            // Stopping the timer first keeps later ticks from creating a second BootStrapper.
            startTimer.Stop();
            StartApplication(nxTopHandle, theSession, theUI, ufSession, objectManager);
        }

        public static void StartApplication(IntPtr handle, Session theSession, UI ui, UFSession ufSession,
            NXObjectManager objectManager)
        {

            // Kept in a static field so Dispose can reach its container later.
            Application = new BootStrapper(handle, theSession, ui, ufSession, objectManager);
            Application.Run();
        }
        public static void Dispose()
        {
            try
            {
                //Close WebView2 of the Login View
                if (!isDisposeCalled)
                {
                    // The login view is resolved from the container so its WebView2 is released
                    // before the container itself is disposed.
                    var loginDialog = (PLM_CAD.Core.Views.Login)Application.Container.Resolve(typeof(PLM_CAD.Core.Views.Login), null);
                    loginDialog.DisposeOfWebView2();

                    Application.Container.Dispose();
                }

                 // Set only after the disposal steps finish; if one of them throws, the flag stays
                 // false and a later call tries again.
                 isDisposeCalled = true;
            }
            catch (NXOpen.NXException nx)
            {
                // Shutdown errors are shown in a WPF message box and are not rethrown.
                System.Windows.MessageBox.Show($"The Cynovia Plugin faced an exception shutting down: {nx.Message} \n {nx.StackTrace}");
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show($"The Cynovia Plugin faced an exception shutting down: {ex.Message} \n {ex.StackTrace}");
            }
        }

        public static void UnloadLibrary(string arg)
        {
            // NX calls this when it unloads the library; all cleanup is left to Dispose.
            Dispose();
        }

        public static int GetUnloadOption(string arg)
        {
            // AtTermination tells NX to unload the library only when the session ends, so
            // UnloadLibrary runs at that point.
            return Convert.ToInt32(Session.LibraryUnloadOption.AtTermination);
        }
    }
}
