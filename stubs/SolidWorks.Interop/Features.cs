// Stand-in for the CAD program's interop assemblies (namespace SolidWorks.Interop.sldworks), not the
// real library: features, folders, components, configurations and custom properties as this repo's
// callers use them, kept in memory.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
    /// <summary>
    /// In-memory features, folders, components, configurations and property lists, each tied to its
    /// owning document and raising that document's or assembly's events by name when its state
    /// changes; GetNextFeature walks the owner's flat feature list.
    /// </summary>
    public interface IFeature
    {
        string Name { get; set; }
        object GetSpecificFeature2();
        object GetNextFeature();
        string GetNameForSelection(out string ObjType);
        object IsSuppressed2(int Config_opt, object Config_names);
        int IGetChildCount();
    }

    /// <summary>An entry of a document's flat feature list; its specific feature is a Component2, a FeatureFolder or null.</summary>
    public class Feature : IFeature
    {
        readonly ModelDoc2 owner;
        readonly object specific;
        bool suppressed;

        internal Feature(ModelDoc2 owner, string name, object specific) { this.owner = owner; Name = name; this.specific = specific; }

        public string Name { get; set; }
        public object GetSpecificFeature2() => specific;
        public object GetNextFeature() { var i = owner.Features.IndexOf(this); return i >= 0 && i + 1 < owner.Features.Count ? owner.Features[i + 1] : null; }
        /// <summary>"name@document", with the type "COMPONENT" for a component.</summary>
        public string GetNameForSelection(out string ObjType)
        {
            ObjType = specific is Component2 ? "COMPONENT" : "BODYFEATURE";
            return Name + "@" + Path.GetFileNameWithoutExtension(owner.GetTitle());
        }
        /// <summary>
        /// Config_opt and Config_names are ignored in this stub, so the array always has exactly
        /// one entry, taken from the component's state or this feature's own flag; the library
        /// instead returns one entry for each configuration asked for.
        /// </summary>
        public object IsSuppressed2(int Config_opt, object Config_names) =>
            new[] { specific is Component2 c ? c.GetSuppression2() == (int)swComponentSuppressionState_e.swComponentSuppressed : suppressed };
        public int IGetChildCount() => (specific as FeatureFolder)?.Members.Count ?? (specific as Component2)?.IGetChildrenCount() ?? 0;

        /// <summary>
        /// Suppresses or restores this feature (a folder's components with it) and raises
        /// SuppressionStateChangeNotify with component states and the active configuration's name.
        /// </summary>
        public void SetSuppressed(bool value)
        {
            int State(bool s) => (int)(s ? swComponentSuppressionState_e.swComponentSuppressed : swComponentSuppressionState_e.swComponentResolved);
            var previous = suppressed;
            suppressed = value;
            foreach (var member in (specific as FeatureFolder)?.Members ?? new List<Feature>()) (member.specific as Component2)?.SetSuppression2(State(value));
            object configurations = new[] { owner.Active?.Name };
            owner.Raise("SuppressionStateChangeNotify", this, State(value), State(previous), (int)swInConfigurationOpts_e.swThisConfiguration, configurations);
        }
    }

    public interface IFeatureFolder { object GetFeatures(); }

    public class FeatureFolder : IFeatureFolder
    {
        internal readonly List<Feature> Members = new List<Feature>();
        public object GetFeatures() => Members.ToArray<object>();
    }

    public interface IComponent2
    {
        string Name2 { get; set; }
        string Name { get; set; }
        bool ExcludeFromBOM { get; set; }
        string ReferencedConfiguration { get; set; }
        object GetModelDoc2();
        string GetPathName();
        int GetID();
        int GetSuppression2();
        int IGetChildrenCount();
        Feature FirstFeature();
    }

    /// <summary>A placed document in an assembly (or, with no owner, a document's root component).</summary>
    public class Component2 : IComponent2
    {
        internal readonly ModelDoc2 Doc;
        readonly AssemblyDoc owner;
        readonly int id;
        string name, configuration;
        int state = (int)swComponentSuppressionState_e.swComponentResolved;

        internal Component2(ModelDoc2 doc, AssemblyDoc owner, string name)
        {
            Doc = doc;
            this.owner = owner;
            this.name = name;
            id = ++doc.App.LastId;
            configuration = doc.Active?.Name;
        }

        public string Name2 { get => owner == null ? Path.GetFileNameWithoutExtension(Doc.GetTitle()) : name; set => name = value; }
        public string Name { get => Name2; set => Name2 = value; }
        public bool ExcludeFromBOM { get; set; }

        /// <summary>The configuration this component shows; setting it raises the assembly's ComponentConfigurationChangeNotify.</summary>
        public string ReferencedConfiguration
        {
            get => owner == null ? Doc.Active?.Name : configuration;
            set
            {
                var previous = configuration;
                configuration = value;
                owner?.Raise("ComponentConfigurationChangeNotify", Name2, previous, value);
            }
        }

        /// <summary>The document, or null while the component is suppressed or lightweight.</summary>
        public object GetModelDoc2() =>
            state == (int)swComponentSuppressionState_e.swComponentResolved || state == (int)swComponentSuppressionState_e.swComponentFullyResolved ? Doc : null;
        public string GetPathName() => Doc.GetPathName();
        public int GetID() => id;
        public int GetSuppression2() => state;
        public int IGetChildrenCount() => (Doc as AssemblyDoc)?.Components.Count() ?? 0;
        public Feature FirstFeature() => (Feature)Doc.FirstFeature();

        /// <summary>Sets the suppression state (swComponentSuppressionState_e) and raises the assembly's ComponentStateChangeNotify2.</summary>
        public int SetSuppression2(int State)
        {
            var previous = state;
            state = State;
            owner?.Raise("ComponentStateChangeNotify2", GetModelDoc2(), Name2, (short)previous, (short)State);
            return 1;
        }
    }

    public interface IConfiguration
    {
        string Name { get; set; }
        CustomPropertyManager CustomPropertyManager { get; }
        Component2 GetRootComponent3(bool Resolve);
        string GetComponentConfigName(string ComponentName);
    }

    public class Configuration : IConfiguration
    {
        readonly ModelDoc2 doc;
        string name;

        internal Configuration(ModelDoc2 doc, string name)
        {
            this.doc = doc;
            this.name = name;
            CustomPropertyManager = new CustomPropertyManager(doc, name);
        }

        /// <summary>Renaming raises the document's RenameItemNotify (entity 1) with the old and new names.</summary>
        public string Name
        {
            get => name;
            set
            {
                var previous = name;
                name = CustomPropertyManager.Configuration = value;
                doc.Raise("RenameItemNotify", 1, previous, value);
            }
        }

        public CustomPropertyManager CustomPropertyManager { get; }
        /// <summary>
        /// Resolve is ignored in this stub: the document's single root component comes back
        /// unchanged, whereas the library resolves lightweight components when Resolve is true.
        /// </summary>
        public Component2 GetRootComponent3(bool Resolve) => doc.Root;
        public string GetComponentConfigName(string ComponentName) => (doc as AssemblyDoc)?.GetComponentByName(ComponentName)?.ReferencedConfiguration;
    }

    /// <summary>
    /// Custom properties of a document ("" configuration) or of one configuration. Values are kept as
    /// written (the stand-in evaluates no links); changes raise the document's Add/Change/Delete
    /// CustomPropertyNotify with the configuration name.
    /// </summary>
    public class CustomPropertyManager
    {
        readonly ModelDoc2 doc;
        readonly List<(string Name, int Type, string Value)> properties = new List<(string Name, int Type, string Value)>();
        internal string Configuration;

        internal CustomPropertyManager(ModelDoc2 doc, string configuration) { this.doc = doc; Configuration = configuration; }

        int IndexOf(string name) => properties.FindIndex(p => p.Name == name);

        /// <summary>Adds a property, or with DeleteAndAdd replaces one; returns 1 when it exists and is kept.</summary>
        public int Add3(string FieldName, int FieldType, string FieldValue, int OverwriteExisting)
        {
            var i = IndexOf(FieldName);
            if (i < 0)
            {
                properties.Add((FieldName, FieldType, FieldValue));
                doc.Raise("AddCustomPropertyNotify", FieldName, Configuration, FieldValue, FieldType);
                return 0;
            }
            // Only DeleteAndAdd overwrites here; the library's ReplaceValue option also replaces
            // the value, but this stub keeps the old value and returns 1 for it.
            if (OverwriteExisting != (int)swCustomPropertyAddOption_e.swCustomPropertyDeleteAndAdd) return 1;
            Replace(i, FieldType, FieldValue);
            return 0;
        }

        public int Set2(string FieldName, string FieldValue)
        {
            var i = IndexOf(FieldName);
            if (i < 0) return (int)swCustomInfoSetResult_e.swCustomInfoSetResult_NotPresent;
            Replace(i, properties[i].Type, FieldValue);
            return (int)swCustomInfoSetResult_e.swCustomInfoSetResult_OK;
        }

        void Replace(int i, int type, string value)
        {
            var previous = properties[i];
            properties[i] = (previous.Name, type, value);
            if (previous.Value != value) doc.Raise("ChangeCustomPropertyNotify", previous.Name, Configuration, previous.Value, value, type);
        }

        /// <summary>Deletes a property; returns 1 when there is none.</summary>
        public int Delete2(string FieldName)
        {
            var i = IndexOf(FieldName);
            if (i < 0) return 1;
            var removed = properties[i];
            properties.RemoveAt(i);
            doc.Raise("DeleteCustomPropertyNotify", removed.Name, Configuration, removed.Value, removed.Type);
            return 0;
        }

        public int Get6(string FieldName, bool UseCached, out string ValOut, out string ResolvedValOut, out bool WasResolved, out bool LinkToProperty)
        {
            var i = IndexOf(FieldName);
            ValOut = ResolvedValOut = i < 0 ? "" : properties[i].Value;
            WasResolved = LinkToProperty = false;
            return (int)(i < 0 ? swCustomInfoGetResult_e.swCustomInfoGetResult_NotPresent : swCustomInfoGetResult_e.swCustomInfoGetResult_ResolvedValue);
        }

        public int GetAll3(ref object PropNames, ref object PropTypes, ref object PropValues, ref object Resolved, ref object PropLink)
        {
            PropNames = properties.Select(p => p.Name).ToArray();
            PropTypes = properties.Select(p => (swCustomInfoType_e)p.Type).ToArray();
            PropValues = properties.Select(p => p.Value).ToArray();
            Resolved = properties.Select(p => swCustomInfoGetResult_e.swCustomInfoGetResult_ResolvedValue).ToArray();
            PropLink = new int[properties.Count];
            return properties.Count;
        }
    }
}
