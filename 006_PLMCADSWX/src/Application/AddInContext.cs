using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using PLM_CAD.Core.Models;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swpublished;
using Unity;
using Component = PLM_CAD.Core.Models.Components.Component;

namespace PLM_CAD_SWX.Application
{
    /// <summary>
    /// This class represents the entry point of our SOLIDWORKS addin.
    /// </summary>
    [ComVisible(true)]
    [Guid("B349A6A9-A28A-45C1-BF63-7FAFAF981EC3")]
    public class AddInContext : SwAddin
    {
        /// <summary>
        /// Add-in name
        /// </summary>
        private const string AddInName = "Cynovia Labs";

        /// <summary>
        /// Add-in description
        /// </summary>
        private const string AddInDescription = "Cynovia Labs SOLIDWORKS add-in V2.";

        /// <summary>
        /// This holds the task pane UI element.
        /// </summary>
        private TaskpaneView taskPaneView;


        /// <summary>
        /// This is our application.
        /// </summary>
        private static SldWorks SOLIDWORKS;

        /// <summary>
        /// This is our session cookie.
        /// </summary>
        private static int SessionCookie;

        /// <summary>
        /// This is our bootstrapper.
        /// </summary>
        [Obsolete]
        private static Bootstrapper Application;

        /// <summary>
        /// This method is called by SOLIDWORKS when the addin is loaded.
        /// </summary>
        /// <param name="ThisSW"></param>
        /// <param name="Cookie"></param>
        /// <returns></returns>
        [Obsolete]
        public bool ConnectToSW(object ThisSW, int Cookie)
        {
            // Any failure below is logged and reported as false, so SOLIDWORKS keeps running with
            // the add-in unloaded instead of seeing an exception.
            try
            {
                // This runs before anything that touches Prism or interactivity types, so those
                // assemblies are already loaded from the add-in folder when first needed.
                LoadAssemblies();

                // Save our application and session cookie.
                SOLIDWORKS = ThisSW as SldWorks;
                // The cookie must be stored before SetAddinCallbackInfo, which passes it back to
                // SOLIDWORKS to identify this session.
                SessionCookie = Cookie;

                // Setup callbacks.
                SOLIDWORKS.SetAddinCallbackInfo(0, this, SessionCookie);

                // Create our task pane.
                TaskPane taskPane = BuildTaskPane();

                // A null pane means the control could not be hosted; throwing sends it to the
                // catch so ConnectToSW returns false.
                if (taskPane == null)
                {
                    throw new Exception("Failed to create task pane.");
                }

                // Run our application.
                StartApplication(taskPane);

                return true;
            }
            catch (Exception ex)
            {
                Logger.GetLogger().Error("Error connecting to SolidWorks. " + ex.Message);
                return false;
            }
        }

        [Obsolete]
        private void StartApplication(TaskPane TaskPane)
        {
            // The bootstrapper gets the pane's WPF host and the application, so the shell is shown
            // inside the task pane.
            Application = new Bootstrapper(TaskPane.interopHost, SOLIDWORKS);
            Application.Run();
        }

        /// <remarks>
        /// Saves the six logo images to the temporary directory and creates the task pane view from them.
        /// </remarks>
        private TaskPane BuildTaskPane()
        {
            // Dynamically get the contains of the Resources.Resx
            ResourceManager resources = new ResourceManager("PLM_CAD.Core.Properties.Resources", Assembly.GetAssembly(typeof(Component)));
            // This first bitmap is read but not used; the loop below reads every logo again.
            System.Drawing.Bitmap iconImage = (System.Drawing.Bitmap) resources.GetObject("LOGO0");

            // Save the icon images into a temporary directory
            string TempDirectory = Path.GetTempPath();
            string IconPath = Path.Combine(TempDirectory, "LOGO0.png");

            // CreateTaskpaneView3 takes an array of image files on disk, so each resource bitmap
            // is first written out as a PNG in the temp folder.
            string[] iconPaths = new string[6];

            // Resources LOGO0 through LOGO5 must all exist; a missing one gives a null bitmap and
            // Save throws.
            for (int i = 0; i < 6; i++)
            {
                System.Drawing.Bitmap originalIcon = (System.Drawing.Bitmap)resources.GetObject("LOGO" + i);
                IconPath = Path.Combine(TempDirectory, "LOGO" + i + ".png");
                originalIcon.Save(IconPath);
                iconPaths[i] = IconPath;
            }

            // Create the task pane view
            TaskpaneView Taskpaneview = SOLIDWORKS.CreateTaskpaneView3(iconPaths, "Cynovia");

            // The ProgID passed to AddControl must match the one registered for the task pane
            // control, or the cast or creation fails.
            TaskPane taskPane = (TaskPane)Taskpaneview.AddControl(TaskPane.QUADARO_SW_ADDIN_PROGID, ""); // Register our addon

            taskPane.BackColor = System.Drawing.Color.Transparent;
            taskPane.BorderStyle = System.Windows.Forms.BorderStyle.None;

            // The version is found once the pane exists, so SWVersion is set before the
            // bootstrapper starts.
            initializeSWVersion(SOLIDWORKS);

            // Kept in a field so DestroyUI can delete and release this same view on disconnect.
            taskPaneView = Taskpaneview;

            return taskPane;
        }

        // initializeSWVersion Method
        [SuppressMessage("Usage", "CA2214:Do not call overridable methods in constructors", Justification = "<Pending>")]
        public void initializeSWVersion(SldWorks swApp)
        {
            try
            {
                var delimiter = new char[] { '_' };
                if (swApp == null)
                {
                    swApp = (SldWorks)Marshal.GetActiveObject("SldWorks.Application");
                }

                swApp.GetBuildNumbers2(out string Build, out _, out _);

                swApp.GetCurrentLicenseType();

                // Takes the text before the first underscore and drops its first two characters;
                // e.g. "d2019_sp0" gives "d2019", then "2019", then 2019.
                SWVersion.currentVersion = int.Parse(Build.Split(delimiter, 2)[0].Substring(2));
                SWVersion.completeVersion = Build + "_Full";
            }
            catch
            {
                // A build string that cannot be parsed or cannot be read falls back to version
                // 2019, and completeVersion stays unchanged.
                SWVersion.currentVersion = 2019;
            }
        }

        /// <summary>
        /// Called by SOLIDWORKS on unload; returning false reports failure without throwing into
        /// the host.
        /// </summary>
        public bool DisconnectFromSW()
        {
            try
            {
                // The handlers on the application's events go with the add-in.
                Application?.Container?.Resolve<PLM_CAD.Core.Models.Components.IComponentManager>().DettachEventHandlers();

                // Destroy UI
                DestroyUI();

                return true;
            }
            catch (Exception ex)
            {
                Logger.GetLogger().Error("Error disconnecting from SolidWorks. " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Destroy the user interface
        /// </summary>
        private void DestroyUI()
        {
            // The view is deleted before its COM reference is released; in the other order the
            // call would go through a released object.
            taskPaneView.DeleteView();
            Marshal.ReleaseComObject(taskPaneView);
        }

        /// <summary>
        /// This method is called when SOLIDWORKS wants to register the type as a SOLIDWORKS addin.
        /// </summary>
        /// <param name="t"></param>
        [ComRegisterFunction]
        private static void RegisterAssembly(Type t)
        {
            try
            {
                // "{0:b}" formats the GUID with braces, which is how the SOLIDWORKS AddIns key
                // names add-ins.
                string guid = string.Format(@"SOFTWARE\SolidWorks\AddIns\{0:b}", t.GUID);
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(guid);
                rk.SetValue("Title", AddInName);
                rk.SetValue("Description", AddInDescription);
                // The default value 1 makes the add-in load at startup.
                rk.SetValue(null, 1);
            }
            catch (Exception ex)
            {
                Logger.GetLogger().Error("Error registering assembly. " + ex.Message);
                // Rethrown so registration fails visibly and is not reported as done.
                throw ex;
            }
        }

        [ComUnregisterFunction]
        private static void UnregisterAssembly(Type t)
        {
            try
            {
                bool existingSubKey = false;
                string guid = string.Format(@"SOFTWARE\SolidWorks\AddIns\{0:b}", t.GUID);

                // Checked first because DeleteSubKeyTree throws when the key is missing, so
                // unregistering twice would fail.
                using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(guid))
                {
                    if (rk != null)
                    {
                        existingSubKey = true;
                    }
                    else
                    {
                        existingSubKey = false;
                    }
                }

                if (existingSubKey)
                {
                    Registry.LocalMachine.DeleteSubKeyTree(guid);
                }
            }
            catch (Exception ex)
            {
                Logger.GetLogger().Error("Error unregistering assembly. " + ex.Message);

                throw ex;
            }
        }

        /// <summary>
        /// Load any DLL assemblies which are not referenced directly
        /// </summary>
        public void LoadAssemblies()
        {
            // Paths are resolved from this assembly's folder, not the host's working folder, which
            // belongs to SOLIDWORKS.
            var location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Assembly.LoadFrom(Path.Combine(location, "prism.wpf.dll"));
            Assembly.LoadFrom(Path.Combine(location, "System.Windows.Interactivity.dll"));
        }
    }
}
