/*
 * Holds the per-company behavior of the add-in. Initialize takes the company and user, then
 * records the PDM kind, the CPN numbering rules and the family categories, and loads the
 * categories. Most feature switches check the company ID against fixed ID lists, and export file
 * naming and custom-property mapping are keyed on that ID as well. Because those members read
 * Company.Id, Initialize must run before them. Setting variant visibility also publishes an event
 * through the event aggregator, which is resolved from the Unity container on every access.
 */
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Events;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using NLog;
using Unity;

namespace PLM_CAD.Core.Models.Settings
{
    /// <inheritdoc />
    public class CompanySettings :BindableBase, ICompanySettings
    {
        /// <inheritdoc />
        public IUnityContainer Container { get; set; }
        /// <inheritdoc />
        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();

        protected ILogger Logger { get; set; }
        /// <inheritdoc />
        public ObservableCollection<Family> Families { get; set; }
        /// <inheritdoc />
        public bool TwoVariableCPNActive { get; set; }
        /// <inheritdoc />
        public int CounterLength { get; set; }
        /// <inheritdoc />
        public int FamilyCounterLength { get; set; }
        /// <inheritdoc />
        public ObservableCollection<Components.FamilyCategory> FamilyCategories { get; set; }
        /// <inheritdoc />
        public Categories Categories { get; set; }
        /// <inheritdoc />
        public ICompany Company { get; private set; }

        /// <summary>
        /// Goes through SetProperty so bindings see PDM changes. IsCynoviaOwnedPdm is true only for
        /// the two owned PDM kinds.
        /// </summary>
        private PdmVersion pdmVersion;
        /// <inheritdoc />
        public PdmVersion PdmVersion
        {
            get { return pdmVersion; }
            set { SetProperty(ref pdmVersion, value); }
        }

        /// <inheritdoc />
        public bool IsCynoviaOwnedPdm => PdmVersion == PdmVersion.CynoviaPdm || PdmVersion == PdmVersion.CynoviaHostedPdm;

        /// <summary> Enabled company IDs for <see cref="ShouldOrderCategoriesByName"/></summary>
        readonly List<string> OrderCategoriesByNameCompanies = new List<string>()
        {
            "5b030d975f57bc1fab388846",
        };

        /// <inheritdoc />
        public bool ShouldOrderCategoriesByName => OrderCategoriesByNameCompanies.Contains(Company.Id);

        /// <summary>
        /// This list is public and mutable, unlike the other ID lists, so callers can change which
        /// companies get the link rename.
        /// </summary>
        public List<string> LinkRenameCynoviaToCADName = new List<string>()
        {
            "663a9654f643e6979c738e40",
            "672926087f620baaeecf327c"
        };

        /// <inheritdoc />
        public bool OnLinkRenameCynoviaToCADName => LinkRenameCynoviaToCADName.Contains(Company.Id);

        /// <summary>
        /// Company IDs for ShouldRenameFileToCpn. Matching is an exact string comparison against
        /// Company.Id.
        /// </summary>
        readonly List<string> RenameToCpnCompanyIds = new List<string>()
        {
            "67a50aaf409780b46ca2fc35",
            "633b0f8c9a92b0a2a4fa60e8",
            "6410df6913d02c94a18c7cb1",
            "63dae1d01f4910d882232d25",
            "64a86fc29a2373fc7ce38918",
            "6491e54d0d360078e0d52d21",
            "64076353bdfff16b99501141",
            "67338251c2deca971ab2f71a",
            "67000733443d613cb23c4be7",
            "67d868cc9ee3f5af7a5c5059",
            "688a46bdee4d193f859a6976",
            "68221bf0a1d2a7cfe2f40bdd",
            "683775b1517299012080b712",
            "68094b1adff0fbb4e20d9878",
            "5b030d975f57bc1fab388846",
            "6750a04e9f3e52b92ec976a7",
            "67632147eef06fe5b901835b",
            "672926087f620baaeecf327c",
        };

        /// <inheritdoc />
        public bool ShouldRenameFileToCpn => RenameToCpnCompanyIds.Contains(Company.Id);

        // CPN Numbers sometimes indicate a specific custom property
        // which should be renamed to the field value
        readonly List<string> ChangeEidToNameCompanyIds = new List<string>()
        {
        };

        /// <inheritdoc />
        public bool ShouldChangeEidToName => ChangeEidToNameCompanyIds.Contains(Company.Id);

        // Companies where we should create documents on Checkin.
        readonly List<string> ShouldCreateDocumentsOnCheckinIds = new List<string>()
        {
        };

        /// <inheritdoc />
        public bool ShouldCreateDocumentsOnCheckin => ShouldCreateDocumentsOnCheckinIds.Contains(Company.Id);

        readonly List<string> ShouldUploadSourceFilesOnCheckinIds = new List<string>()
        {

        };

        /// <inheritdoc />
        public bool ShouldUploadSourceFilesOnCheckin => ShouldUploadSourceFilesOnCheckinIds.Contains(Company.Id);

        // Companies where Configurations are Enabled.
        readonly List<string> EnabledConfigurations = new List<string>()
        {
            "67d868cc9ee3f5af7a5c5059",
            "633b0f8c9a92b0a2a4fa60e8",
            "67a50aaf409780b46ca2fc35",
            "666767ab6796c23d2c2d71ec",
            "677dae270d17b1812b87beb7",
            "661d849a490faf49d670a716",
            "67d85b2399a4a0200b1aef49",
            "6797d7c3c36bb8a75f77242f",
            "67c8ac1650a07adbe4060321",
            "67000733443d613cb23c4be7",
            "66bb8d27f24f70a43ac227f3",
            "674dfea99ab81ad0d6dc4569"
        };

        /// <inheritdoc />
        public bool ConfigurationsEnabled => EnabledConfigurations.Contains(Company.Id);

        /// <summary>
        /// Starts collapsed, and Initialize then sets it from VariantsEnabled.
        /// </summary>
        private Visibility variantsVisible = Visibility.Collapsed;

        /// <inheritdoc />
        public Visibility VariantsVisible 
        { 
            get { return variantsVisible; }
            set 
            { 
                // The event is published on every set, even when SetProperty finds the value
                // unchanged, so listeners are notified on each Initialize call.
                SetProperty(ref variantsVisible, value);
                EventAggregator.GetEvent<VariantsModalVisibilityChanged>().Publish(value);
            } 
        }

        /// <summary>
        /// Read through Company?.Id, so this flag is simply false before Initialize instead of
        /// throwing.
        /// </summary>
        readonly List<string> EnabledVariants = new List<string>()
        {
            "633b0f8c9a92b0a2a4fa60e8",
            "67a50aaf409780b46ca2fc35",
            "666767ab6796c23d2c2d71ec",
        };

        /// <inheritdoc />
        public bool VariantsEnabled => EnabledVariants.Contains(Company?.Id);

        /// <summary>
        /// Maps a company ID to the names that company's custom properties use for fields such as
        /// Cpn, Mass and Eid. For a company not listed here, both lookups below return null.
        /// </summary>
        readonly Dictionary<string, Dictionary<CustomPropertyField, string>> CompanyCustomPropertyMappings
            = new Dictionary<string,Dictionary<CustomPropertyField, string>>()
            {
                { "63b42933cc812c465fc230ca", new Dictionary<CustomPropertyField, string>() {
                        {CustomPropertyField.Cpn, "Number" }
                    }
                },
                { "61d7798bfd4f8d0008ee0548", new Dictionary<CustomPropertyField, string>() {
                        {CustomPropertyField.Eid, "Number" }
                    }
                },
                { "64076353bdfff16b99501141", new Dictionary<CustomPropertyField, string>() {
                        {CustomPropertyField.Cpn, "CPN" },
                        {CustomPropertyField.Mass, "Weight" },
                        {CustomPropertyField.Eid, "ERPNo" }
                    }
                },
                { "5b030d975f57bc1fab388846", new Dictionary<CustomPropertyField, string>() {
                        {CustomPropertyField.Cpn, "CPN" },
                        {CustomPropertyField.Mass, "Weight" },
                        {CustomPropertyField.Eid, "ERPNo" }
                    }
                },
            };

        /// <inheritdoc />
        public CompanySettings(IUnityContainer container)
        {
            Container = container;
            Logger = LogManager.GetCurrentClassLogger();
            // Categories is created here but gets its data only in Initialize.
            Categories = new Categories();
        }

        /// <inheritdoc />
        public void Initialize(ICompany company, GraphQLCodeGen.Types.User user)
        {
            // Company must be assigned first, because VariantsEnabled reads it. Setting
            // VariantsVisible then publishes the visibility event.
            Company = company;
            if (VariantsEnabled)
            {
                VariantsVisible = Visibility.Visible;
            }
            else
            {
                VariantsVisible = Visibility.Collapsed;
            }

            Logger.Info("Initializing Company Settings");
            // When the user has a PDM library, the kind comes from the library type, unless
            // SolidworksPdm was already set, in which case it is kept. With no library the kind
            // becomes None, which replaces even SolidworksPdm.
            if (user.cad?.pdm?.library != null)
            {
                if (PdmVersion != PdmVersion.SolidworksPdm)
                {
                    PdmVersion = user.cad?.pdm?.library?.type.ToPdmVersion() ?? PdmVersion.CynoviaHostedPdm;
                    Logger.Info($"PDM Version: {PdmVersion} Detected");
                }
                else
                {
                    Logger.Info("Solidworks PDM Detected");
                }
            }
            else
            {
                Logger.Info("No PDM Detected");
                PdmVersion = PdmVersion.None;
            }
            // Categories.Initialize receives this object after the company, PDM kind and CPN
            // values above have been set.
            InitializeTwoVariableCPN(user.activeLibrary);
            Categories.Initialize(user.primaryCompany.categories, this);
        }

        /// <inheritdoc />
        public void InitializeTwoVariableCPN(Library activeLibrary)
        {
            // All three levels must be present. Otherwise only the two-variable flag is reset, and
            // CounterLength, FamilyCounterLength and FamilyCategories keep their earlier values.
            if (activeLibrary != null && activeLibrary.cpnRules != null && activeLibrary.cpnRules.@base != null)
            {
                TwoVariableCPNActive = activeLibrary.cpnRules.@base.useTwoVariableScheme ?? false;
                Logger.Info($"Two Variable CPN Status: {TwoVariableCPNActive}");
                // Missing lengths become 0.
                CounterLength = activeLibrary.cpnRules.@base.counterLength ?? 0;
                FamilyCounterLength = activeLibrary.cpnRules.@base.familyCounterLength ?? 0;
                // Family categories are rebuilt only for an active two-variable scheme with at
                // least one category. This must come after FamilyCounterLength is set, because
                // each category is built with that value.
                if (TwoVariableCPNActive && activeLibrary.familyCategories.Count > 0)
                {
                    UpdateFamilyCategories(activeLibrary.familyCategories);
                }
            }
            else
            {
                TwoVariableCPNActive = false;
            }

        }

        /// <inheritdoc />
        public void InitializeFamilies(List<Family> families)
        {
            // Builds a new observable collection from the list and replaces any earlier one.
            Families = new ObservableCollection<Family>(families);
        }

        /// <inheritdoc />
        public void UpdateFamilyCategories(List<GraphQLCodeGen.Types.FamilyCategory> familyCategories)
        {
            // Each call replaces the whole collection, so categories from earlier calls are
            // dropped.
            FamilyCategories = new ObservableCollection<Components.FamilyCategory>();
            foreach (GraphQLCodeGen.Types.FamilyCategory category in familyCategories)
            {
                FamilyCategories.Add(new Components.FamilyCategory(category, FamilyCounterLength));
                Logger.Info("Family Category Added: " + category.name);
            }
        }

        /// <inheritdoc />
        public string GetExportFileName(IConfiguration config, FileExportLevel exportType, string revision)
        {
            string fileName = string.Empty;

            if (string.IsNullOrEmpty(revision))
            {
                // A null or empty revision is written as a dash.
                revision = "-";
            }

            // The company ID chooses the layout. For example, with CPN 100-200, name Bracket and
            // an empty revision, the first group gives 100-200_-_Bracket, the second group gives
            // 100-200_-, and the default gives Bracket_-.
            switch (Company.Id)
            {
                case "64b1539e4855133cab2f2b9a":
                case "5b030d975f57bc1fab388846":
                    fileName += config.Metadata.Cpn + "_" + revision + "_" + config.Metadata.Name;
                    break;
                case "63b42933cc812c465fc230ca":
                case "631f39722c1ec700087c09cf":
                case "67d868cc9ee3f5af7a5c5059":
                case "683775b1517299012080b712":
                    fileName += config.Metadata.Cpn + "_" + revision;
                    break;
                case "64076353bdfff16b99501141":
                    fileName += config.Metadata.Cpn + "." + revision;
                    break;

                case "663a9654f643e6979c738e40":
                    fileName += config.Metadata.Cpn + " - " + revision;
                    break;
                
                case "688a46bdee4d193f859a6976":
                    // This layout leaves the revision out entirely.
                    fileName += config.Metadata.Cpn;
                    break;
                default:
                    fileName += config.Metadata.Name + "_" + revision;
                    break;
            }

            return fileName;
        }

        /// <inheritdoc />
        public IEnumerable<FileType> ReleaseFileTypes => new List<FileType>() { FileType.Parasolid, FileType.Pdf, FileType.Step };

        /// <inheritdoc />
        public string GetMappedPropertyName(CustomPropertyField propertyType)
        {
            // Forward lookup, first by company and then by field. It returns null when either one
            // is missing.
            if (CompanyCustomPropertyMappings.ContainsKey(Company.Id) 
                && CompanyCustomPropertyMappings[Company.Id].ContainsKey(propertyType))
            {
                return CompanyCustomPropertyMappings[Company.Id][propertyType];
            }
            return null;
        }

        /// <inheritdoc />
        public CustomPropertyField? GetCustomPropertyField(string propertyName)
        {
            // Reverse lookup by exact, case-sensitive value. If two fields share a name, the first
            // one in dictionary enumeration order is returned.
            if (CompanyCustomPropertyMappings.ContainsKey(Company.Id))
            {
                foreach (KeyValuePair<CustomPropertyField, string> property in CompanyCustomPropertyMappings[Company.Id])
                {
                    if (property.Value == propertyName)
                    {
                        return property.Key;
                    }
                }
            }
            return null;
        }
    }

    /// <inheritdoc />
    public class UserSettings : IUserSettings
    {
        public UserSettings()
        {
            
        }

        /// <inheritdoc />
        public void Initialize(GraphQLCodeGen.Types.User user)
        {

        }
    }
}
