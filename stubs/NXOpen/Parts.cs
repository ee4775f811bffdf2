// Stand-in for the CAD program's NX Open API (objects, parts and the part collection); it is not the real library.
// Only the members this repo's callers use, written from those callers; bodies do simple in-memory work.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NXOpen
{
    public enum Tag : uint { Null }

    public class TaggedObject
    {
        private static uint lastTag;

        public Tag Tag { get; internal set; } = (Tag)(++lastTag);
    }

    /// <summary>An object that holds user attributes, one per title and type.</summary>
    public class NXObject : TaggedObject
    {
        public enum AttributeType { String }

        public struct AttributeInformation
        {
            public string Title;
            public string StringValue;
            public string Category;
            public bool Locked;
            public AttributeType Type;
        }

        internal List<AttributeInformation> Attributes = new List<AttributeInformation>();

        public AttributeInformation[] GetUserAttributes() => Attributes.ToArray();

        public void SetUserAttribute(AttributeInformation info, Update.Option option)
        {
            Attributes.RemoveAll(a => a.Title == info.Title && a.Type == info.Type);
            Attributes.Add(info);
            Modified();
        }

        public void DeleteUserAttribute(AttributeType type, string title, bool deleteEntireArray, Update.Option option)
        {
            if (Attributes.RemoveAll(a => a.Title == title && a.Type == type) > 0)
            {
                Modified();
            }
        }

        internal virtual void Modified() { }
    }

    /// <summary>
    /// A part file. Creating one puts the file at its path; its attributes are kept as saved, and
    /// closing it drops the changes made since.
    /// </summary>
    public class BasePart : NXObject
    {
        public enum SaveComponents { False, True }
        public enum CloseAfterSave { False, True }
        public enum CloseModified { CloseModified }

        private List<AttributeInformation> saved = new List<AttributeInformation>();
        internal PartCollection Owner;

        public BasePart(string fullPath)
        {
            FullPath = fullPath;
            PartCollection.Files[fullPath] = this;
        }

        public string FullPath { get; private set; }
        public bool IsReadOnly { get; set; }

        public void Save(SaveComponents saveComponents, CloseAfterSave close)
        {
            var parts = saveComponents == SaveComponents.True ? Loads() : new[] { this };
            foreach (var part in parts)
            {
                part.saved = part.Attributes.ToList();
                part.Owner?.Raise("Saved", part);
            }
            if (close == CloseAfterSave.True)
            {
                Owner?.Close(this);
            }
        }

        /// <summary>Saves the part under another path, which it keeps from then on.</summary>
        public void SaveAs(string newFullPath)
        {
            FullPath = newFullPath;
            PartCollection.Files[newFullPath] = this;
            saved = Attributes.ToList();
            Owner?.Raise("SavedAs", this);
        }

        internal void Revert() => Attributes = saved.ToList();

        internal override void Modified() => Owner?.Raise("Modified", this);

        /// <summary>This part and the parts its assembly uses, each once.</summary>
        internal virtual BasePart[] Loads() => new[] { this };
    }

    public class Part : BasePart
    {
        public Part(string fullPath) : base(fullPath)
        {
            ComponentAssembly = new Assemblies.ComponentAssembly(this);
        }

        public Assemblies.ComponentAssembly ComponentAssembly { get; }
        public DrawingSheetCollection DrawingSheets { get; } = new DrawingSheetCollection();
        public BodyCollection Bodies { get; } = new BodyCollection();
        public UnitCollection UnitCollection { get; } = new UnitCollection { new Unit("Kilogram", "Mass", 1), new Unit("Gram", "Mass", .001) };
        public MeasureManager MeasureManager { get; } = new MeasureManager();
        public ParameterTableCollection ParameterTables { get; } = new ParameterTableCollection();

        internal override BasePart[] Loads() =>
            new BasePart[] { this }.Concat(ComponentAssembly.RootComponent?.Descendants().Select(c => (BasePart)c.Prototype) ?? new BasePart[0]).Distinct().ToArray();
    }

    public enum DisplayPartOption { AllowAdditional }

    public class PartLoadStatus
    {
    }

    public class PartCloseResponses
    {
    }

    /// <summary>
    /// The parts of a session. Opening a part loads the parts its assembly uses as well; the events
    /// go to the handlers added for them.
    /// </summary>
    public class PartCollection
    {
        public delegate void PartCreatedHandler(BasePart part);
        public delegate void PartOpenedHandler(BasePart part);
        public delegate void PartSavedHandler(BasePart part);
        public delegate void PartSavedAsHandler(BasePart part);
        public delegate void PartClosedHandler(BasePart part);
        public delegate void PartModifiedHandler(BasePart part);
        public delegate void PartRenamedHandler(BasePart part);
        public delegate void WorkPartChangedHandler(BasePart part);

        /// <summary>The part files that exist, by path.</summary>
        internal static readonly Dictionary<string, BasePart> Files = new Dictionary<string, BasePart>(StringComparer.OrdinalIgnoreCase);

        private readonly List<KeyValuePair<string, Action<BasePart>>> handlers = new List<KeyValuePair<string, Action<BasePart>>>();
        private readonly List<BasePart> displayed = new List<BasePart>();
        private readonly List<BasePart> loaded = new List<BasePart>();

        public Part Work { get; private set; }

        public int AddPartCreatedHandler(PartCreatedHandler handler) => Add("Created", handler.Invoke);
        public int AddPartOpenedHandler(PartOpenedHandler handler) => Add("Opened", handler.Invoke);
        public int AddPartSavedHandler(PartSavedHandler handler) => Add("Saved", handler.Invoke);
        public int AddPartSavedAsHandler(PartSavedAsHandler handler) => Add("SavedAs", handler.Invoke);
        public int AddPartClosedHandler(PartClosedHandler handler) => Add("Closed", handler.Invoke);
        public int AddPartModifiedHandler(PartModifiedHandler handler) => Add("Modified", handler.Invoke);
        public int AddPartRenamedHandler(PartRenamedHandler handler) => Add("Renamed", handler.Invoke);
        public int AddWorkPartChangedHandler(WorkPartChangedHandler handler) => Add("WorkPartChanged", handler.Invoke);

        public BasePart[] GetDisplayedParts() => displayed.ToArray();

        /// <summary>Opens the part at the path, displays it and makes it the work part.</summary>
        public BasePart OpenActiveDisplay(string fileName, DisplayPartOption option, out PartLoadStatus loadStatus)
        {
            loadStatus = new PartLoadStatus();
            if (fileName == null || !Files.TryGetValue(fileName, out var part))
            {
                throw new NXException($"File not found: {fileName}");
            }
            foreach (var load in part.Loads().Where(p => !loaded.Contains(p)))
            {
                loaded.Add(load);
                load.Owner = this;
            }
            if (!displayed.Contains(part))
            {
                displayed.Add(part);
                Raise("Opened", part);
            }
            if (Work != part)
            {
                Work = part as Part;
                Raise("WorkPartChanged", part);
            }
            return part;
        }

        /// <summary>Closes every loaded part; changes not saved are dropped.</summary>
        public void CloseAll(BasePart.CloseModified closeModified, PartCloseResponses responses)
        {
            loaded.ToList().ForEach(Close);
        }

        internal void Close(BasePart part)
        {
            part.Revert();
            part.Owner = null;
            loaded.Remove(part);
            displayed.Remove(part);
            if (Work == part)
            {
                Work = null;
            }
            Raise("Closed", part);
        }

        internal void Raise(string kind, BasePart part)
        {
            foreach (var handler in handlers.Where(h => h.Key == kind).ToList())
            {
                handler.Value(part);
            }
        }

        private int Add(string kind, Action<BasePart> handler)
        {
            handlers.Add(new KeyValuePair<string, Action<BasePart>>(kind, handler));
            return handlers.Count;
        }
    }

    public class DrawingSheet : NXObject
    {
    }

    public class DrawingSheetCollection
    {
        /// <summary>The open drawing sheet; null in a model part.</summary>
        public DrawingSheet CurrentDrawingSheet { get; set; }
    }

    /// <summary>A solid body; its mass is given in kilograms.</summary>
    public class Body : NXObject
    {
        public double Mass { get; set; }
    }

    public class BodyCollection : List<Body>
    {
    }

    public class Unit : NXObject
    {
        public Unit(string name, string measure, double inBaseUnits)
        {
            Name = name;
            Measure = measure;
            InBaseUnits = inBaseUnits;
        }

        public string Name { get; }
        public string Measure { get; }
        public double InBaseUnits { get; }
    }

    public class UnitCollection : List<Unit>
    {
        /// <summary>The unit of the measure that counts one base unit.</summary>
        public Unit GetBase(string measure) => this.First(u => u.Measure == measure && u.InBaseUnits == 1);
    }

    public class MeasureManager
    {
        /// <summary>The mass of the bodies, in the given mass unit; there must be a body to measure.</summary>
        public MassProperties NewMassProperties(Unit[] units, double accuracy, Body[] bodies)
        {
            if (bodies.Length == 0)
            {
                throw new NXException("No bodies to measure");
            }
            var unit = units.First(u => u.Measure == "Mass");
            return new MassProperties { Mass = bodies.Sum(b => b.Mass) / unit.InBaseUnits };
        }
    }

    public class MassProperties
    {
        public double Mass { get; internal set; }
    }

    /// <summary>A parameter table: named configurations, one of them active.</summary>
    public class ParameterTable : NXObject
    {
        private readonly string[] configurations;
        private int active;

        public ParameterTable(params string[] configurations)
        {
            this.configurations = configurations;
        }

        public int GetActiveConfigurationIndex() => active;
        public int GetNumberOfConfigurations() => configurations.Length;
        public string GetConfigurationName(int index) => configurations[index];
        public void GetConfigurations(out string[] names) => names = configurations.ToArray();

        public void ActivateConfiguration(int index, bool update)
        {
            if (index < 0 || index >= configurations.Length)
            {
                throw new NXException($"No configuration {index}");
            }
            active = index;
        }
    }

    public class ParameterTableCollection : List<ParameterTable>
    {
    }
}
