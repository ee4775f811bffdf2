// Stand-in for the CAD program's interop assemblies (namespace SolidWorks.Interop.sldworks), not the
// real library: documents as this repo's callers use them, kept in memory. Saving writes a short text
// file at the document's path, so the callers' file checks, renames and exports see a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
    public interface IModelDoc2
    {
        string GetPathName();
        string GetTitle();
        /// <summary>The document type (swDocumentTypes_e).</summary>
        int GetType();
        int GetConfigurationCount();
        object GetConfigurationNames();
        object GetConfigurationByName(string Name);
        object GetActiveConfiguration();
        ConfigurationManager ConfigurationManager { get; }
        FeatureManager FeatureManager { get; }
        ModelDocExtension Extension { get; }
        SelectionMgr ISelectionManager { get; }
        ModelView IActiveView { get; }
        bool Visible { get; set; }
        bool ForceRebuild3(bool TopOnly);
        bool Save3(int Options, ref int Errors, ref int Warnings);
        bool SaveAs4(string Name, int Version, int Options, ref int Errors, ref int Warnings);
        bool SaveSilent();
        bool ShowConfiguration2(string ConfigurationName);
        bool SetReadOnlyState(bool SetReadOnly);
        bool IsOpenedReadOnly();
        void ClearSelection2(bool All);
        object FirstFeature();
    }

    /// <summary>
    /// A part, assembly or drawing: its path, configurations (a new part or assembly has "Default"),
    /// file-level custom properties, a flat feature list and the selection. The events are declared on
    /// PartDoc, AssemblyDoc and DrawingDoc; the members here raise them when the state changes.
    /// </summary>
    public abstract class ModelDoc2 : IModelDoc2
    {
        internal readonly SldWorks App;
        readonly int type;
        readonly string untitled;
        bool readOnly;
        Component2 root;
        internal string FilePath;
        /// <summary>The path before RenameDocument; Save3 removes that file.</summary>
        internal string RenamedFrom;
        internal Configuration Active;
        internal readonly List<Configuration> Configs = new List<Configuration>();
        internal readonly List<Feature> Features = new List<Feature>();
        internal readonly CustomPropertyManager FileProperties;
        readonly ModelView view = new ModelView();

        protected ModelDoc2(SldWorks app, int type, string path)
        {
            App = app;
            this.type = type;
            FilePath = path;
            untitled = ((swDocumentTypes_e)type).ToString().Substring(5).ToLowerInvariant() + ++app.LastId;
            FileProperties = new CustomPropertyManager(this, "");
            ConfigurationManager = new ConfigurationManager(this);
            FeatureManager = new FeatureManager(this);
            Extension = new ModelDocExtension(this);
            ISelectionManager = new SelectionMgr();
            Features.Add(new Feature(this, "Annotations", null));
            Features.Add(new Feature(this, "Origin", null));
            if (type != (int)swDocumentTypes_e.swDocDRAWING) Active = AddConfiguration("Default");
        }

        public ConfigurationManager ConfigurationManager { get; }
        public FeatureManager FeatureManager { get; }
        public ModelDocExtension Extension { get; }
        public SelectionMgr ISelectionManager { get; }
        public ModelView IActiveView => Visible ? view : null;
        public bool Visible { get; set; }
        /// <summary>The component standing for the whole document (Configuration.GetRootComponent3).</summary>
        internal Component2 Root => root ?? (root = new Component2(this, null, null));

        public string GetPathName() => FilePath;
        public string GetTitle() => FilePath.Length > 0 ? Path.GetFileName(FilePath) : untitled;
        public new int GetType() => type;
        public int GetConfigurationCount() => Configs.Count;
        public object GetConfigurationNames() => Configs.Select(c => c.Name).ToArray();
        public object GetConfigurationByName(string Name) => Configs.FirstOrDefault(c => c.Name == Name);
        public object GetActiveConfiguration() => Active;
        public bool ForceRebuild3(bool TopOnly) => true;
        public bool SetReadOnlyState(bool SetReadOnly) { readOnly = SetReadOnly; return true; }
        public bool IsOpenedReadOnly() => readOnly;
        public object FirstFeature() => Features.FirstOrDefault();
        public override string ToString() => GetTitle() + ": " + string.Join(", ", Configs.Select(c => c.Name));

        /// <summary>Activates a configuration and raises ActiveConfigurationChangedPostNotify.</summary>
        public bool ShowConfiguration2(string ConfigurationName)
        {
            var config = Configs.FirstOrDefault(c => c.Name == ConfigurationName);
            if (config == null) return false;
            if (config != Active) { Active = config; Raise("ActiveConfigurationChangedPostNotify"); }
            return true;
        }

        /// <summary>Adds a configuration and raises ConfigurationChangeNotify (object type 0, change type 1).</summary>
        public Configuration AddConfiguration(string name)
        {
            var config = new Configuration(this, name);
            Configs.Add(config);
            Raise("ConfigurationChangeNotify", name, config, 0, 1);
            return config;
        }

        /// <summary>Deletes a configuration other than the active one and raises DeleteItemNotify (entity 1).</summary>
        public bool DeleteConfiguration(string name)
        {
            var config = Configs.FirstOrDefault(c => c.Name == name);
            if (config == null || config == Active) return false;
            Configs.Remove(config);
            Raise("DeleteItemNotify", 1, name);
            return true;
        }

        public void ClearSelection2(bool All)
        {
            ISelectionManager.Items.Clear();
            Raise("ClearSelectionsNotify");
        }

        /// <summary>Saves to the document's path (Errors 1 when unsaved, read-only or unwritable); SaveReferenced saves component documents too.</summary>
        public bool Save3(int Options, ref int Errors, ref int Warnings)
        {
            if (FilePath.Length == 0 || readOnly) { Errors = 1; return false; }
            if (!SaveTo(FilePath, 1, null, ref Errors)) return false;
            if ((Options & (int)swSaveAsOptions_e.swSaveAsOptions_SaveReferenced) != 0)
            {
                foreach (var doc in ((this as AssemblyDoc)?.Components.Select(c => c.Doc) ?? Enumerable.Empty<ModelDoc2>()).Distinct().ToList())
                {
                    doc.Save3(Options, ref Errors, ref Warnings);
                }
            }
            return Errors == 0;
        }

        public bool SaveSilent()
        {
            int errors = 0, warnings = 0;
            return Save3((int)swSaveAsOptions_e.swSaveAsOptions_Silent, ref errors, ref warnings);
        }

        /// <summary>To this document's own file type: saves as (the document moves to the new path); to another type: writes an export.</summary>
        public bool SaveAs4(string Name, int Version, int Options, ref int Errors, ref int Warnings) => SaveTo(Name, 2, null, ref Errors);

        internal bool SaveTo(string path, int saveType, ExportPdfData pdf, ref int errors)
        {
            var ext = Path.GetExtension(path ?? "");
            if (!string.Equals(ext, new[] { "", ".SLDPRT", ".SLDASM", ".SLDDRW" }[Math.Min(type, 3)], StringComparison.OrdinalIgnoreCase))
            {
                var sheets = (pdf?.Sheets as Array)?.Length;
                return Write(path, (sheets != null ? sheets + " sheets of " : ext + " export of ") + this, ref errors);
            }
            Raise("FileSaveNotify", path);
            Raise("SaveToStorageNotify");
            if (!Write(path, ToString(), ref errors)) return false;
            if (RenamedFrom != null && !string.Equals(RenamedFrom, path, StringComparison.OrdinalIgnoreCase))
            {
                File.Delete(RenamedFrom);
                App.Files.Remove(RenamedFrom);
            }
            RenamedFrom = null;
            FilePath = path;
            App.Files[path] = this;
            Raise("FileSavePostNotify", saveType, path);
            return true;
        }

        static bool Write(string path, string text, ref int errors)
        {
            try { File.WriteAllText(path, text); return true; }
            catch (Exception) { errors = 1; return false; }
        }

        /// <summary>Renames the document in its folder (0), or refuses: 8 when the name is taken, 14 when read-only, 1 when unsaved.</summary>
        internal int Rename(string newName, ModelDoc2 notify)
        {
            if (FilePath.Length == 0) return 1;
            var newPath = Path.Combine(Path.GetDirectoryName(FilePath), newName + Path.GetExtension(FilePath));
            if (File.Exists(newPath) || App.Files.ContainsKey(newPath)) return 8;
            if (readOnly) return 14;
            var oldPath = FilePath;
            RenamedFrom = RenamedFrom ?? oldPath;
            FilePath = newPath;
            notify.Raise("RenameItemNotify", 2, oldPath, newName);
            return 0;
        }

        internal void Raise(string name, params object[] args) => Notify.Raise(this, name, args);
    }

    public partial class PartDoc : ModelDoc2
    {
        internal PartDoc(SldWorks app, string path) : base(app, (int)swDocumentTypes_e.swDocPART, path) { }
    }

    /// <summary>An assembly: its components are features in its list, and folders group them.</summary>
    public partial class AssemblyDoc : ModelDoc2
    {
        internal AssemblyDoc(SldWorks app, string path) : base(app, (int)swDocumentTypes_e.swDocASSEMBLY, path) { }

        internal IEnumerable<Component2> Components => Features.Select(f => f.GetSpecificFeature2()).OfType<Component2>();

        public Component2 GetComponentByName(string CompName) => Components.FirstOrDefault(c => c.Name2 == CompName);
        public object FeatureByName(string Name) => Features.FirstOrDefault(f => f.Name == Name);

        /// <summary>Places a document as a new component named "file-n" and raises AddItemNotify (entity 2).</summary>
        public Component2 AddComponent(ModelDoc2 doc)
        {
            var baseName = Path.GetFileNameWithoutExtension(doc.GetTitle());
            var n = 1;
            while (GetComponentByName(baseName + "-" + n) != null) n++;
            var component = new Component2(doc, this, baseName + "-" + n);
            Features.Add(new Feature(this, component.Name2, component));
            App.Load(doc, false);
            Raise("AddItemNotify", 2, component.Name2);
            return component;
        }

        /// <summary>Removes a component and raises DeleteItemNotify (entity 2).</summary>
        public void RemoveComponent(Component2 component)
        {
            Features.RemoveAll(f => f.GetSpecificFeature2() == component);
            Raise("DeleteItemNotify", 2, component.Name2);
        }

        /// <summary>Moves components into a new folder: the folder feature, its members, then an end tag.</summary>
        public Feature AddFolder(string name, params Component2[] members)
        {
            var folder = new FeatureFolder();
            folder.Members.AddRange(Features.Where(f => members.Contains(f.GetSpecificFeature2())));
            Features.RemoveAll(folder.Members.Contains);
            var feature = new Feature(this, name, folder);
            Features.Add(feature);
            Features.AddRange(folder.Members);
            Features.Add(new Feature(this, name + "__EndTag__", new FeatureFolder()));
            return feature;
        }
    }

    /// <summary>A drawing: sheets (a new one has "Sheet1") and a current sheet; it has no configurations.</summary>
    public partial class DrawingDoc : ModelDoc2
    {
        internal readonly List<Sheet> Sheets = new List<Sheet> { new Sheet("Sheet1") };
        Sheet current;

        internal DrawingDoc(SldWorks app, string path) : base(app, (int)swDocumentTypes_e.swDocDRAWING, path) { current = Sheets[0]; }

        public object GetSheetNames() => Sheets.Select(s => s.Name).ToArray();
        public object GetCurrentSheet() => current;

        public bool ActivateSheet(string Name)
        {
            var sheet = Sheets.FirstOrDefault(s => s.Name == Name);
            current = sheet ?? current;
            return sheet != null;
        }

        public Sheet AddSheet(string name)
        {
            var sheet = new Sheet(name);
            Sheets.Add(sheet);
            return sheet;
        }
    }

    public class Sheet
    {
        internal Sheet(string name) { Name = name; }
        public string Name { get; }
    }

    public class ModelDocExtension
    {
        readonly ModelDoc2 doc;
        internal ModelDocExtension(ModelDoc2 doc) { this.doc = doc; }

        /// <summary>"" gives the file-level properties, a configuration name that configuration's.</summary>
        public CustomPropertyManager get_CustomPropertyManager(string ConfigName) =>
            ConfigName == "" ? doc.FileProperties : doc.Configs.FirstOrDefault(c => c.Name == ConfigName)?.CustomPropertyManager;

        /// <summary>The indexed property form, CustomPropertyManager[configName], as callers use it.</summary>
        public ModelDocExtension CustomPropertyManager => this;
        public CustomPropertyManager this[string ConfigName] => get_CustomPropertyManager(ConfigName);

        /// <summary>Selects a feature by name (its component for type "COMPONENT") and raises UserSelectionPostNotify.</summary>
        public bool SelectByID2(string Name, string Type, double X, double Y, double Z, bool Append, int Mark, Callout Callout, int SelectOption)
        {
            if (!Append) doc.ISelectionManager.Items.Clear();
            var feature = doc.Features.FirstOrDefault(f => f.Name == Name);
            if (feature == null) return false;
            doc.ISelectionManager.Items.Add(Type == "COMPONENT" && feature.GetSpecificFeature2() is Component2 c ? c : (object)feature);
            doc.Raise("UserSelectionPostNotify");
            return true;
        }

        /// <summary>Renames the selected component's document, or this one when none is selected; raises RenameItemNotify (entity 2).</summary>
        public int RenameDocument(string NewName) =>
            (doc.ISelectionManager.Items.OfType<Component2>().FirstOrDefault()?.Doc ?? doc).Rename(NewName, doc);

        public bool HasRenamedDocuments() => doc.RenamedFrom != null || (doc as AssemblyDoc)?.Components.Any(c => c.Doc.RenamedFrom != null) == true;

        public bool SaveAs(string Name, int Version, int Options, object ExportData, ref int Errors, ref int Warnings) =>
            doc.SaveTo(Name, 2, ExportData as ExportPdfData, ref Errors);
    }

    public class ConfigurationManager
    {
        readonly ModelDoc2 doc;
        internal ConfigurationManager(ModelDoc2 doc) { this.doc = doc; }
        public Configuration ActiveConfiguration => doc.Active;
    }

    public class FeatureManager
    {
        readonly ModelDoc2 doc;
        internal FeatureManager(ModelDoc2 doc) { this.doc = doc; }
        public int GetFeatureCount(bool TopLevelOnly) => doc.Features.Count;
    }

    /// <summary>The selection, 1-based as the callers read it.</summary>
    public class SelectionMgr
    {
        internal readonly List<object> Items = new List<object>();
        public int GetSelectedObjectCount2(int Mark) => Items.Count;
        public object GetSelectedObject6(int Index, int Mark) => Index >= 1 && Index <= Items.Count ? Items[Index - 1] : null;
    }

    /// <summary>A document window; the stand-in has no real window, so its handle is 0.</summary>
    public class ModelView
    {
        public int GetViewHWnd() => 0;
    }

    public class Callout { }
    public interface IEntity { }
}
