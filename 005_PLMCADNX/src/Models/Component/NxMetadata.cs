/*
 * Holds a part's metadata as properties and maps it to and from string user attributes on the NX
 * part. Reads go through GetCustomProperties, which feeds each attribute to the base class's
 * supported-property mapping. Writes go through WriteToFile and deletions through
 * ClearCustomProperties, both using the NxPartExtensions helpers and optionally saving the part.
 * When the document has more than one configuration, every attribute name is prefixed with a
 * configuration name and a space, so each configuration keeps its own set. The string overload of
 * GetCustomProperties moves unprefixed values under the prefix. The Specifications collection is
 * mirrored into the custom property map by its change handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using NLog;
using NXOpen;
using NXOpen.Utilities;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Helpers;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD.Core.Models.Suppliers;
using PLM_CAD_NX.Extensions;
using Unity;

namespace PLM_CAD_NX.Models.Component
{
    public class NxMetadata : Metadata
    {
        /// <summary>
        /// Resolved from the Unity container on every access rather than cached; the cast throws
        /// InvalidCastException if IComponentManager resolves to another type.
        /// </summary>
        private NxComponentManager componentManager => (NxComponentManager)Container.Resolve<IComponentManager>();
        protected ILogger logger { get; set; }
        /// <summary>
        /// Every file operation below checks this for null and does nothing when it is missing;
        /// GetMass instead catches the resulting exception.
        /// </summary>
        public Part NxBasePart { get; }

        public NxMetadata(Part nxBasePart, IUnityContainer container, IConfiguration configuration) : base(container, configuration)
        {
            NxBasePart = nxBasePart;
            logger = LogManager.GetCurrentClassLogger();
            // Subscribed once, so only changes to the collection instance present at construction
            // are mirrored into the custom property map.
            Specifications.CollectionChanged += Specifications_CollectionChanged;
        }

        #region Attributes

        /// <summary>
        /// Backing fields for the properties below, which assign through the base SetProperty.
        /// </summary>
        private string description;
        private string cpn;
        private string revision;
        private Status status;
        private string eid;
        private string modifiedBy;
        private DateTime lastSynced;
        private int docsCount;

        private string procurement;
        private string workflowState;
        private IEnumerable<Manufacturer> manufacturers;

        #endregion

        #region Properties

        public override string DrawingDocumentPath => string.Empty;

        /// <summary>
        /// getCustomPropertiesConfigName reads Configuration.Document.ConfigurationCount, so this
        /// must be set before custom properties are read, written or cleared.
        /// </summary>
        public override IConfiguration Configuration { get; set; }

        public override string Description
        {
            get { return description; }
            set { SetProperty(ref description, value); }
        }

        public override string Cpn
        {
            get { return cpn; }
            set { SetProperty(ref cpn, value); }
        }

        public override string Revision
        {
            get { return revision; }
            set { SetProperty(ref revision, value); }
        }

        public override Status Status
        {
            get { return status; }
            set { SetProperty(ref status, value); }
        }

        public override string EID
        {
            get { return eid; }
            set { SetProperty(ref eid, value); }
        }

        public override string ModifiedBy
        {
            get { return modifiedBy; }
            set { SetProperty(ref modifiedBy, value); }
        }
        public override DateTime LastSynced
        {
            get { return lastSynced; }
            set { SetProperty(ref lastSynced, value); }
        }

        public override bool IsReadOnly
        {
            get
            {

                // A missing part counts as read-only, which blocks WriteToFile and the legacy
                // clean-up in GetCustomProperties.
                return NxBasePart?.IsReadOnly ?? true;
            }
        }

        public override string Procurement
        {
            get { return procurement; }
            set { SetProperty(ref procurement, value); }
        }

        public override string WorkflowState
        {
            get { return workflowState; }
            set { SetProperty(ref workflowState, value); }
        }

        public override IEnumerable<Manufacturer> Manufacturers
        {
            get { return manufacturers; }
            set { SetProperty(ref manufacturers, value); }
        }

        public override string Mass
        {
            // Computed by GetMass on each read, so every access measures the bodies again.
            get { return GetMass(); }
        }

        /// <summary>
        /// This method uses the NX Session measure manager to get the mass
        /// </summary>
        /// <returns></returns>
        public string GetMass()
        {
            try
            {
                var builder = componentManager.Session.Preferences.CreateMeasurePrefsBuilder();
                builder.InfoUnits = MeasurePrefsBuilder.JaMeasurePrefsInfoUnit.WeightAndMassUnits;
                builder.ShowValueOnlyToggle = false;
                builder.ConsoleOutput = false;
                // Mass is measured over all bodies in the part, reported in the unit selected
                // below.
                var bodies = NxBasePart.Bodies.ToArray();

                // First throws if the part has no unit named "Kilogram"; the catch below then
                // turns that into an empty string.
                var mass = NxBasePart.UnitCollection.ToArray().Where(u => u.Name == "Kilogram").First();
                var massBase = NxBasePart.UnitCollection.GetBase("Mass");

                var units = new Unit[] { mass };
                var massProps = NxBasePart.MeasureManager.NewMassProperties(units, .99, bodies);
                var val = massProps.Mass;
                // ToString uses the current culture, so the decimal separator follows the
                // machine's settings.
                return val.ToString();
            }
            catch (Exception ex)
            {
                logger.Error($"Exception getting the mass value from NX: {ex.Message} StackTrace: {ex.StackTrace}");
            }
            // Any failure, including a null part or a missing component manager, yields an empty
            // string instead of an exception.
            return string.Empty;
        }

        /// <summary>
        /// Backing field is not persisted 
        /// </summary>
        public override int DocsCount
        {
            get
            {
                return docsCount;
            }
            set
            {
                SetProperty(ref docsCount, value);
            }
        }

        #endregion

        #region Events

        public override event EventHandler<Category> CategoryChanged;
        public override event EventHandler<Category> TableCategoryChanged;

        #endregion


        /// <summary>
        /// Passes user attributes to the base mapping by title. When a prefix is in use, only
        /// titles containing it are read, with the prefix stripped; without a prefix, every title
        /// is passed unchanged.
        /// </summary>
        public override void GetCustomProperties()
        {
            if (NxBasePart != null)
            {
                Logger.Info($"Reading Document Custom Properties for {Name}");
                var configName = getCustomPropertiesConfigName();
                foreach (var attr in NxBasePart.GetUserAttributes())
                {
                    if (string.IsNullOrEmpty(configName)) 
                    {
                        UpdateSupportedCustomPropertyByKey(attr.Title, attr.StringValue);
                    }
                    else if ( attr.Title.Contains( configName ) )
                    {
                        // Replace removes every occurrence of the prefix, so for prefix "Blue "
                        // the title "Blue Revision" becomes the key "Revision".
                        var key = attr.Title.Replace(configName, string.Empty);
                        UpdateSupportedCustomPropertyByKey(key, attr.StringValue);
                    }
                }
            }
        }

        /// <summary>
        /// Called with no argument through an NxMetadata reference, C# resolves to this overload
        /// rather than the override, because override members are not candidates in the derived
        /// type; the legacy migration below then also runs. An explicit name replaces the computed
        /// prefix for reading.
        /// </summary>
        public void GetCustomProperties(string name = null)
        {
            if (NxBasePart != null)
            {
                Logger.Info($"Reading Document Custom Properties for {Name}");
                var configName = name;
                if (string.IsNullOrEmpty(configName))
                {
                    configName = getCustomPropertiesConfigName();
                }
                foreach (var attr in NxBasePart.GetUserAttributes())
                {
                    if (string.IsNullOrEmpty(configName))
                    {
                        UpdateSupportedCustomPropertyByKey(attr.Title, attr.StringValue);
                    }
                    else if (attr.Title.Contains(configName))
                    {
                        var key = attr.Title.Replace(configName, string.Empty);
                        UpdateSupportedCustomPropertyByKey(key, attr.StringValue);
                    }
                }
                // Nothing gave an ID under the prefix, so unprefixed attributes are read instead.
                // If they yield an ID on a writable part, the unprefixed attributes are deleted
                // and the values are rewritten under the prefix, and the part is saved.
                if (string.IsNullOrEmpty(ID) && !string.IsNullOrEmpty(configName))
                {
                    GetLegacyCustomProperties();
                    if (!string.IsNullOrEmpty(ID) && !IsReadOnly)
                    {
                        ClearLegacyCustomProperties();
                        WriteToFile();
                    }
                }
            }
        }

        /// <summary>
        /// Writes nine fields as locked string attributes named by prefix plus resolved property
        /// name; a read-only part is only logged and left unchanged.
        /// </summary>
        public override void WriteToFile(bool shouldSave = true)
        {
            if (NxBasePart != null)
            {
                if (!IsReadOnly)
                {
                    logger.Info($"Writing MetaData Custom Properties for {CynoviaName}");
                    var configName = getCustomPropertiesConfigName();
                    // An empty revision is stored as an em dash, so the attribute is not written
                    // empty.
                    NxBasePart.SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Revision, string.IsNullOrEmpty(Revision) ? "—" : Revision, configName);
                    // Category must be set; a null Category throws here, before any later field is
                    // written.
                    NxBasePart.SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Category, Category.Name, configName);
                    NxBasePart.SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Name, this.Name, configName);
                    NxBasePart.SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Cpn, this.Cpn, configName);
                    NxBasePart.SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Status, status.GetDescription(), configName);
                    NxBasePart.SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Description, description, configName);
                    NxBasePart.SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Id, this.ID, configName);
                    NxBasePart.SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Eid, this.eid, configName);
                    NxBasePart.SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.LastRevision, LastReleasedRevision, configName);
                    if (shouldSave)
                    {
                        if (!IsReadOnly)
                        {
                            // GeneratingFiles is raised only around the save, which also saves
                            // loaded components and keeps the part open.
                            componentManager.GeneratingFiles = true;
                            logger.Info($"Saving Component: {CynoviaName}");
                            NxBasePart.Save(BasePart.SaveComponents.True, BasePart.CloseAfterSave.False);
                            componentManager.GeneratingFiles = false;
                        }
                        else
                        {
                            Logger.Warn($"Failed to save {name} because the file was read-only");
                        }
                    }
                }
                else
                {
                    Logger.Warn($"Failed to write custom properties to {name} because the file was read-only");
                }
            }
        }

        /// <summary>
        /// Returns null for a single-configuration document, so attribute names carry no prefix.
        /// Otherwise the result is Name, or when Name is empty the active configuration name of the
        /// first parameter table, followed by one space; Name "Blue" gives "Blue ". With no
        /// parameter tables, the fallback dereferences a null table and throws
        /// NullReferenceException.
        /// </summary>
        private string getCustomPropertiesConfigName()
        {
            if (Configuration.Document.ConfigurationCount > 1)
            {
                if (string.IsNullOrEmpty(Name))
                {
                    return NxBasePart.ParameterTables.ToArray().GetActiveParameterTable().GetActiveConfigName() + " ";
                }
                return Name + " ";
            }
            return null;
        }

        /// <summary>
        /// Fields are removed from the base property map, and their prefixed attributes are deleted
        /// from the part. The part is then saved if asked, with GeneratingFiles raised around the
        /// save.
        /// </summary>
        public override void ClearCustomProperties(bool shouldSaveToFile = true)
        {
            if (NxBasePart != null)
            {
                logger.Info($"Clearing MetaData Custom Properties for {CynoviaName}");
                var configName = getCustomPropertiesConfigName();
                RemoveSupportedCustomPropertyByField(CustomPropertyField.Description);

                RemoveSupportedCustomPropertyByField(CustomPropertyField.Revision);
                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Revision, configName);

                RemoveSupportedCustomPropertyByField(CustomPropertyField.Category);
                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Category, configName);

                RemoveSupportedCustomPropertyByField(CustomPropertyField.Name);
                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Name, configName);

                RemoveSupportedCustomPropertyByField(CustomPropertyField.Cpn);
                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Cpn, configName);

                RemoveSupportedCustomPropertyByField(CustomPropertyField.Status);
                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Status, configName);

                RemoveSupportedCustomPropertyByField(CustomPropertyField.Id);
                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Id, configName);

                RemoveSupportedCustomPropertyByField(CustomPropertyField.Eid);
                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Eid, configName);

                RemoveSupportedCustomPropertyByField(CustomPropertyField.LastRevision);
                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.LastRevision, configName);

                if (shouldSaveToFile)
                {
                    componentManager.GeneratingFiles = true;
                    NxBasePart.Save(BasePart.SaveComponents.True, BasePart.CloseAfterSave.False);
                    componentManager.GeneratingFiles = false;
                }
            }
        }

        /// <summary>
        /// Legacy values are unprefixed, so every attribute on the part is passed to the mapping
        /// without filtering.
        /// </summary>
        public override void GetLegacyCustomProperties()
        {
            if (NxBasePart != null)
            {
                foreach (var attr in NxBasePart.GetUserAttributes())
                {
                    UpdateSupportedCustomPropertyByKey(attr.Title, attr.StringValue);
                }
            }
        }

        public override void ClearLegacyCustomProperties()
        {
            if (NxBasePart != null)
            {
                logger.Info($"Clearing Legacy MetaData Custom Properties for {CynoviaName}");
                // A null prefix makes each attribute name the bare resolved property name, which
                // is how single-configuration and legacy documents store them.
                string configName = null;
                
                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Description, configName);
               
                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Revision, configName);

                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Category, configName);

                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Name, configName);

                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Cpn, configName);

                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Status, configName);

                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Id, configName);

                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Eid, configName);

                NxBasePart.ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.LastRevision, configName);
            }
        }


        #region Private Methods

        /// <summary>
        /// Mirrors Specifications into the base custom-property map, keyed by spec name, for specs
        /// flagged IsCustomProp only. Items are cast to Specification, so any other ISpecification
        /// implementation throws InvalidCastException.
        /// </summary>
        private void Specifications_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Specification spec in e.NewItems)
                    {
                        if (spec.IsCustomProp)
                        {
                            base.UpdateSupportedCustomPropertyByKey(spec.Name, spec.Value);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    // Replace supplies both OldItems and NewItems, so old keys are removed before
                    // the new values are added. A Reset raised by Clear carries no OldItems, so it
                    // leaves the map unchanged.
                    if (e.OldItems != null)
                    {
                        foreach (Specification spec in e.OldItems)
                        {
                            if (spec.IsCustomProp)
                            {
                                base.RemoveSupportedCustomPropertyByKey(spec.Name);
                            }
                        }
                    }

                    if (e.NewItems != null)
                    {
                        foreach (Specification spec in e.NewItems)
                        {
                            if (spec.IsCustomProp)
                            {
                                base.UpdateSupportedCustomPropertyByKey(spec.Name,spec.Value);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ignores a null name and the "Set Category" placeholder. Otherwise it rebuilds the
        /// specification list from the company category with the same name; an unknown name is
        /// logged and throws.
        /// </summary>
        private void CategoryChangedEventHandler(object sender, Category e)
        {
            if (e.Name != null && e.Name != "Set Category")
            {
                Category setCategory = CompanySettings.Categories.List.FirstOrDefault(v=> v.Name == e.Name);

                if (setCategory != null)
                {
                    if (Specifications != null)
                        Specifications.Clear(); //Clear the collection so it doesn't show the last categories specifications in the Specifications Tab
                    else
                        Specifications = new System.Collections.ObjectModel.ObservableCollection<ISpecification>();
                    foreach (var specification in setCategory.Specifications)
                    {
                        // Only Name and IsRequired are copied, so values entered under the
                        // previous category are not carried over.
                        Specifications.Add(new Specification() { Name = specification.Name, IsRequired = specification.IsRequired});
                    }
                }
                else
                {
                    logger.Error($"Invalid Category: {e.Name} Selected for component: {CynoviaName}");
                    throw new Exception("Invalid Category Selected");
                }
            }
        }

        #endregion
    }
}
