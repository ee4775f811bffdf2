// Stand-in for the CAD program's interop assemblies (namespace SolidWorks.Interop.sldworks), not the
// real library and not a rebuild of the program: a plain in-memory host written from this repo's
// callers, so that tests and examples can open documents and raise the host's events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
    /// <summary>
    /// The application: loaded documents (open windows and hidden component documents), the active
    /// one, and the saved files it can open again by path.
    /// </summary>
    public partial class SldWorks
    {
        readonly List<ModelDoc2> docs = new List<ModelDoc2>();
        readonly Dictionary<int, bool> visibleTypes = new Dictionary<int, bool>();
        readonly Dictionary<int, int> preferences = new Dictionary<int, int>();
        ModelDoc2 active;
        internal int LastId;
        /// <summary>Documents saved in this session, by path; OpenDoc6 opens them again.</summary>
        internal readonly Dictionary<string, ModelDoc2> Files = new Dictionary<string, ModelDoc2>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The add-in object handed to SetAddinCallbackInfo.</summary>
        public object AddIn { get; private set; }
        /// <summary>Returned by GetBuildNumbers2: the version before the first "_", after a two-letter prefix.</summary>
        public string BuildNumber { get; set; } = "sw2024_sp0";
        public bool UserControl { get; set; } = true;
        public IModelDoc2 IActiveDoc2 => active;
        public object ActiveDoc => active;

        public bool SetAddinCallbackInfo(int ModuleHandle, object AddinCallbacks, int Cookie) { AddIn = AddinCallbacks; return true; }
        /// <summary>The task pane views the add-ins created, which the host shows.</summary>
        public List<TaskpaneView> TaskpaneViews { get; } = new List<TaskpaneView>();
        public TaskpaneView CreateTaskpaneView3(object Bitmaps, string ToolTip) { var view = new TaskpaneView(); TaskpaneViews.Add(view); return view; }
        public void GetBuildNumbers2(out string BaseVersion, out string CurrentVersion, out string HotFixes) { BaseVersion = CurrentVersion = BuildNumber; HotFixes = ""; }
        public int GetCurrentLicenseType() => 0;
        public object GetDocuments() => docs.ToArray<object>();
        public ModelDoc2 IGetOpenDocumentByName2(string DocumentName) => Find(DocumentName);
        public int GetConfigurationCount(string FileName) => (Find(FileName) ?? (FileName != null && Files.TryGetValue(FileName, out var d) ? d : null))?.GetConfigurationCount() ?? 0;
        /// <summary>Documents of this type loaded afterwards stay hidden (false) or are shown (true).</summary>
        public void DocumentVisible(bool Visible, int Type) => visibleTypes[Type] = Visible;
        /// <summary>The stand-in renders nothing, so there is no preview.</summary>
        public object GetPreviewBitmap(string FilePathName, string ConfigName) => null;
        public int GetUserPreferenceIntegerValue(int UserPreferenceValue) => preferences.TryGetValue(UserPreferenceValue, out var v) ? v : 0;
        public bool SetUserPreferenceIntegerValue(int UserPreferenceValue, int Value) { preferences[UserPreferenceValue] = Value; return true; }
        public object GetExportFileData(int FileType) => FileType == (int)swExportDataFileType_e.swExportPdfData ? new ExportPdfData() : null;

        /// <summary>
        /// Creates a document (not yet saved; path is where Save3 writes it), shows and activates it,
        /// and raises FileNewNotify2 and ActiveModelDocChangeNotify.
        /// </summary>
        public ModelDoc2 NewDocument(swDocumentTypes_e type, string path = "")
        {
            var d = Create((int)type, path ?? "");
            Load(d, true);
            Raise("FileNewNotify2", d, (int)type, "");
            Activate(d);
            return d;
        }

        /// <summary>
        /// Returns the loaded document, or loads a saved one (or an empty one of the given type for a
        /// file that exists on disk), raising FileOpenPreNotify/FileOpenPostNotify; Errors is 2 when
        /// there is no such file. A shown document becomes the active one.
        /// </summary>
        public ModelDoc2 OpenDoc6(string FileName, int Type, int Options, string Configuration, ref int Errors, ref int Warnings)
        {
            var d = Find(FileName);
            if (d == null)
            {
                Raise("FileOpenPreNotify", FileName);
                if (!string.IsNullOrEmpty(FileName) && !Files.TryGetValue(FileName, out d) && File.Exists(FileName)) Files[FileName] = d = Create(Type, FileName);
                if (d == null) { Errors = 2; return null; }
                Load(d, false);
                d.Raise("LoadFromStorageNotify");
                Raise("FileOpenPostNotify", FileName);
            }
            if (!visibleTypes.TryGetValue(Type, out var show) || show) d.Visible = true;
            if (d.Visible && d != active) Activate(d);
            return d;
        }

        /// <summary>Shows and activates a loaded document found by title or path; Errors is 1 when none is loaded.</summary>
        public object ActivateDoc3(string Name, bool UseUserPreferences, int Option, ref int Errors)
        {
            var d = Find(Name);
            if (d == null) { Errors = 1; return null; }
            d.Visible = true;
            if (d != active) Activate(d);
            return d;
        }

        public ModelDoc2 IActivateDoc3(string Name, bool Silent, ref int Errors) => (ModelDoc2)ActivateDoc3(Name, Silent, 0, ref Errors);

        /// <summary>Closes the document with this title or path, or the active one for "".</summary>
        public void CloseDoc(string Name) => Close(string.IsNullOrEmpty(Name) ? active : Find(Name));

        public bool CloseAllDocuments(bool IncludeUnsaved)
        {
            active = null;
            foreach (var d in docs.ToList()) Close(d);
            return true;
        }

        void Close(ModelDoc2 d)
        {
            if (d == null || !docs.Remove(d)) return;
            d.Visible = false;
            d.Raise("DestroyNotify2", 0);
            Raise("FileCloseNotify", d.GetPathName(), 0);
            if (d == active)
            {
                active = docs.LastOrDefault(x => x.Visible);
                if (active != null) Raise("ActiveModelDocChangeNotify");
            }
        }

        void Activate(ModelDoc2 d) { active = d; Raise("ActiveModelDocChangeNotify"); }

        ModelDoc2 Create(int type, string path) =>
            type == (int)swDocumentTypes_e.swDocASSEMBLY ? new AssemblyDoc(this, path)
            : type == (int)swDocumentTypes_e.swDocDRAWING ? new DrawingDoc(this, path)
            : (ModelDoc2)new PartDoc(this, path);

        /// <summary>Loads a document and, hidden, the documents its components reference.</summary>
        internal void Load(ModelDoc2 d, bool show)
        {
            if (docs.Contains(d)) return;
            docs.Add(d);
            d.Visible = show;
            foreach (var c in (d as AssemblyDoc)?.Components ?? Enumerable.Empty<Component2>()) Load(c.Doc, false);
        }

        ModelDoc2 Find(string name) => string.IsNullOrEmpty(name) ? null : docs.FirstOrDefault(d =>
            string.Equals(d.GetPathName(), name, StringComparison.OrdinalIgnoreCase) || string.Equals(d.GetTitle(), name, StringComparison.OrdinalIgnoreCase));

        internal void Raise(string name, params object[] args) => Notify.Raise(this, name, args);
    }

    /// <summary>A task pane; AddControl creates the .NET control whose [ProgId] matches, as the host does.</summary>
    public class TaskpaneView
    {
        public object Control { get; private set; }

        public object AddControl(string ProgId, string LicenseKey)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                catch (Exception) { continue; }
                var type = types.FirstOrDefault(t => { try { return t?.GetCustomAttribute<ProgIdAttribute>()?.Value == ProgId; } catch (Exception) { return false; } });
                if (type != null) return Control = Activator.CreateInstance(type);
            }
            return null;
        }

        public bool DeleteView()
        {
            (Control as IDisposable)?.Dispose();
            Control = null;
            return true;
        }
    }

    /// <summary>PDF export settings handed to ModelDocExtension.SaveAs.</summary>
    public class ExportPdfData
    {
        internal object Sheets;
        public bool ViewPdfAfterSaving { get; set; }
        public bool SetSheets(int WhichSheets, object Sheets) { this.Sheets = Sheets; return true; }
    }

    public interface IFrame { long GetMenux64(); }

    /// <summary>Raises an event by name on a stand-in object, rethrowing a handler's own exception.</summary>
    static class Notify
    {
        internal static void Raise(object source, string name, object[] args)
        {
            for (var t = source.GetType(); t != null; t = t.BaseType)
            {
                var field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field == null) continue;
                foreach (var handler in (field.GetValue(source) as Delegate)?.GetInvocationList() ?? new Delegate[0])
                {
                    try { handler.DynamicInvoke(args); }
                    catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                }
                return;
            }
        }
    }
}
