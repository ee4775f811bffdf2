/*
 * Holds a CAD component's PLM metadata as a bindable object: custom property values, revision and
 * release data, sync flags and change-order details, with subclasses reading and writing the file
 * itself. Most setters go through SetProperty so bound views are notified, and several also raise
 * a dedicated event that other code can subscribe to. String-keyed update and removal resolve a
 * property name through CustomPropertiesManager into a CustomPropertyField, then switch on that
 * field to set or clear one property. The three Update overloads copy a server component into the
 * properties in a fixed order. They then ask the gateway for the next revision, which reads ID,
 * Status and Revision, and finish by calling WriteToFile.
 */
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Suppliers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GraphQLCodeGen.GatewayTypes;
using NLog;
using PLM_CAD.Core.Enum_e;
using Prism.Mvvm;
using Unity;
using System.ComponentModel;
using System.Windows;
using Cynovia.APIGateway;
using Cynovia.APIGateway.Extensions;
using Cynovia.GraphQl.Client.Extensions;
using NLog.Time;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using Status = PLM_CAD.Core.Enum_e.Status;
using Manufacturer = PLM_CAD.Core.Models.Suppliers.Manufacturer;

namespace PLM_CAD.Core.Models.Components
{
    /// <summary>
    /// Subclasses must supply Cpn, IsReadOnly, Configuration, DrawingDocumentPath and the
    /// file-facing members (custom property reading, writing and clearing); the shared update logic
    /// here calls them without knowing the file format.
    /// </summary>
    public abstract class Metadata : BindableBase, IMetadata
    {
        private bool alreadyResync;
        private bool alreadyReset;
        private bool areDocumentsAttached;
        private bool areProductionDocumentsAttached;
        private string availableProductionFileExtensions;
        private string cacheId;
        private Category category;
        private string checkedOutByUser;
        private string centerOfMassX;
        private string centerOfMassY;
        private string centerOfMassZ;
        private bool changed;

        private DateTime created;
        private DateTime? createdDate;
        private string createdBy;
        private string description;
        private int docsCount;
        private int pdmRevision;
        private string cynoviaName;
        private bool editMode;
        private string eid;
        private Family family;
        private string finish;
        private string id;
        private bool isCheckInFile;
        private bool isDisabledRow;
        private bool isDuplicateName;
        private bool isLinkedWCPN;
        private bool isProductionFile;
        private Status lastCheckedStatus;
        private DateTime lastSynced;

        private string lastRevision;
        private int manufacturerCount;
        private IEnumerable<Manufacturer> manufacturers;
        private string mass;
        private bool modified;
        private string modifiedBy;
        protected string name;
        private string customPropertyName;
        private string procurement;
        private int releasesCount;
        private string releasedRevision;
        private string restorevariantgroup;
        private bool resyncNameIsTaken;
        private bool requireResync;
        private string revision;
        private string nextRevision;
        private string revisionComment;
        private bool revisionControlVisibility;
        private bool saveAsRevision;
        private Status status;
        private bool statusUpdateSyncVisibility;
        private string surfaceArea;
        private string syncMessage;
        private string treeViewCPN;
        private string uofM;
        private string uofMQty;
        private string variantgroup;
        private string volume;
        private string workflowState;
        private string lastReleasedRevision;

        /// <summary>
        /// Starts as an empty string rather than null, so ChangeText can be read before anything
        /// sets it.
        /// </summary>
        private string changeText = string.Empty;
        /// <summary>
        /// Both sync states start as NotTracked until a sync sets them.
        /// </summary>
        private SyncStates lastSyncStatus = SyncStates.NotTracked;
        /// <summary>
        /// Starts as an empty collection, so Specifications is not null unless a caller assigns
        /// null.
        /// </summary>
        private ObservableCollection<ISpecification> specs = new ObservableCollection<ISpecification>();
        private SyncStates sync = SyncStates.NotTracked;
        /// <summary>
        /// Starts true, so a new instance is treated as having a broken link until something sets
        /// it to false.
        /// </summary>
        private bool wasLinkBroken = true;

        /// <summary>
        /// Configuration is abstract, so this assignment runs the derived class's setter before the
        /// derived constructor body has run.
        /// </summary>
        public Metadata(IUnityContainer container, IConfiguration configuration)
        {
            Container = container;
            Configuration = configuration;
        }

        /// <summary>
        /// Implemented by subclasses; the removal and update methods below write to it, and Cpn =
        /// null is what a removal sends.
        /// </summary>
        public abstract string Cpn
        {
            get; 
            set;
        }

        public bool AlreadyResync
        {
            get => alreadyResync;
            set { SetProperty(ref alreadyResync, value, () => AlreadyResync); }
        }

        public bool AlreadyReset
        {
            get => alreadyReset;
            set { SetProperty(ref alreadyReset, value, () => AlreadyReset); }
        }

        public bool AreDocumentsAttached
        {
            get => areDocumentsAttached;
            set { SetProperty(ref areDocumentsAttached, value, () => AreDocumentsAttached); }
        }

        public bool AreProductionDocumentsAttached
        {
            get => areProductionDocumentsAttached;
            set { SetProperty(ref areProductionDocumentsAttached, value, () => AreProductionDocumentsAttached); }
        }

        public string AvailableProductionFileExtensions
        {
            get => availableProductionFileExtensions;
            set { SetProperty(ref availableProductionFileExtensions, value, () => AvailableProductionFileExtensions); }
        }

        public ObservableCollection<Reference> BackupReferences { get; set; }

        public ObservableCollection<Specification> BackupSpecifications { get; set; }

        public string CacheId
        {
            get => cacheId;
            set { SetProperty(ref cacheId, value, () => CacheId); }
        }

        public abstract bool IsReadOnly { get; }

        /// <summary>
        /// Category has its own setter logic: on a real change it records the old value, stores the
        /// new one and raises both category events.
        /// </summary>
        public virtual Category Category
        {
            get => category;
            set
            {
                // Only a different value gets through. Setting the same category twice raises
                // CategoryChanged and TableCategoryChanged once, and PreviousCategory keeps the
                // earlier value.
                if (value != category)
                {
                    // This is captured before SetProperty replaces the field, so handlers of the
                    // two events can read both the old and the new category.
                    PreviousCategory = category;
                    SetProperty(ref category, value, () => Category);
                    CategoryChanged?.Invoke(this, value);
                    TableCategoryChanged?.Invoke(this, value);
                }
            }
        }

        public string CheckedOutByUser
        {
            get => checkedOutByUser;
            set { SetProperty(ref checkedOutByUser, value, () => CheckedOutByUser); }
        }

        public string CenterOfMassX
        {
            get => centerOfMassX;
            set { SetProperty(ref centerOfMassX, value, () => CenterOfMassX); }
        }

        public string CenterOfMassY
        {
            get => centerOfMassY;
            set { SetProperty(ref centerOfMassY, value, () => CenterOfMassY); }
        }

        public string CenterOfMassZ
        {
            get => centerOfMassZ;
            set { SetProperty(ref centerOfMassZ, value, () => CenterOfMassZ); }
        }

        public bool Changed
        {
            get => changed;
            set { SetProperty(ref changed, value, () => Changed); }
        }

        public IUnityContainer Container { get; set; }

        /// <summary>
        /// Each of these service properties resolves from Container on every read and caches
        /// nothing, so Container must be set and hold a registration before any of them, or
        /// anything that uses them, is read.
        /// </summary>
        public ICompanySettings CompanySettings => Container.Resolve<ICompanySettings>();

        public ICustomPropertiesManager CustomPropertiesManager => Container.Resolve<ICustomPropertiesManager>();

        public Cynovia.GraphQl.Client.ICynoviaGraphQlClient CynoviaGraphQlClient => Container.Resolve<Cynovia.GraphQl.Client.ICynoviaGraphQlClient>();

        public IGatewayClient GatewayClient => Container.Resolve<IGatewayClient>();

        public IUser User => Container.Resolve<IUser>();

        public string ChangeText
        {
            get => changeText;
            set { SetProperty(ref changeText, value, () => ChangeText); }
        }

        public DateTime Created
        {
            get => created;
            set { SetProperty(ref created, value, () => Created); }
        }

        public DateTime? CreatedDate
        {
            get => createdDate;
            set { SetProperty(ref createdDate, value, () => CreatedDate); }
        }

        public string CreatedBy
        {
            get => createdBy;
            set { SetProperty(ref createdBy, value, () => CreatedBy); }
        }

        /// <summary>
        /// DescriptionChanged fires on every assignment, including one that repeats the current
        /// value, because the event call does not depend on whether SetProperty changed anything.
        /// </summary>
        public virtual string Description
        {
            get => description;
            set
            {
                SetProperty(ref description, value, () => Description);
                DescriptionChanged?.Invoke(this, value);
            }
        }

        public virtual int DocsCount
        {
            get => docsCount;
            set { SetProperty(ref docsCount, value, () => DocsCount); }
        }

        public virtual int PdmRevision
        {
            get => pdmRevision;
            set { SetProperty(ref pdmRevision, value, () => PdmRevision); }
        }

        public string CynoviaName
        {
            get => cynoviaName;
            set { SetProperty(ref cynoviaName, value, () => CynoviaName); }
        }

        public bool EditMode
        {
            get => editMode;
            set { SetProperty(ref editMode, value, () => EditMode); }
        }

        /// <summary>
        /// The four ECO properties are plain auto-properties with no change notification;
        /// Update(Component) fills them from the first change order, and the custom property
        /// methods set or clear them.
        /// </summary>
        public string ECONumber { get; set; }

        public string ECOApprovers { get; set; }

        public string ECOApprovalDate { get; set; }

        public string ECOAuthor { get; set; }

        /// <summary>
        /// EidChanged fires on every assignment, even a repeat. The Name setter can also assign
        /// EID, which raises this event as well.
        /// </summary>
        public virtual string EID
        {
            get => eid;
            set
            {
                SetProperty(ref eid, value, () => EID);
                EidChanged?.Invoke(this, value);
            }
        }

        public Family Family
        {
            get => family;
            set { SetProperty(ref family, value, () => Family); }
        }

        public string Finish
        {
            get => finish;
            set { SetProperty(ref finish, value, () => Finish); }
        }

        public string ID
        {
            get => id;
            set { SetProperty(ref id, value, () => ID); }
        }

        public bool IsCheckInFile
        {
            get => isCheckInFile;
            set { SetProperty(ref isCheckInFile, value, () => IsCheckInFile); }
        }

        public bool IsDisabledRow
        {
            get => isDisabledRow;
            set { SetProperty(ref isDisabledRow, value, () => IsDisabledRow); }
        }

        public bool IsDuplicateName
        {
            get => isDuplicateName;
            set => SetProperty(ref isDuplicateName, value, () => IsDuplicateName);
        }

        public bool IsLinkedWCPN
        {
            get => isLinkedWCPN;
            set => SetProperty(ref isLinkedWCPN, value, () => IsLinkedWCPN);
        }

        public bool IsProductionFile
        {
            get => isProductionFile;
            set { SetProperty(ref isProductionFile, value, () => IsProductionFile); }
        }

        public Status LastCheckedStatus
        {
            get => lastCheckedStatus;
            set => SetProperty(ref lastCheckedStatus, value, () => LastCheckedStatus);
        }

        public virtual DateTime LastSynced
        {
            get => lastSynced;
            set { SetProperty(ref lastSynced, value, () => LastSynced); }
        }

        public SyncStates LastSyncStatus
        {
            get => lastSyncStatus;
            set { SetProperty(ref lastSyncStatus, value, () => LastSyncStatus); }
        }

        public string LastRevision
        {
            get => lastRevision; 
            set { SetProperty(ref lastRevision, value, () => LastRevision); }
        }

        public virtual int ManufacturerCount
        {
            get => manufacturerCount;
            set { SetProperty(ref manufacturerCount, value, () => ManufacturerCount); }
        }

        public virtual IEnumerable<Manufacturer> Manufacturers
        {
            get => manufacturers;
            set { SetProperty(ref manufacturers, value, () => Manufacturers); }
        }

        /// <summary>
        /// Uses the nameof overload of SetProperty rather than the lambda form used by most
        /// properties here.
        /// </summary>
        public bool WasLinkBroken { get => wasLinkBroken; set => SetProperty(ref wasLinkBroken, value, nameof(WasLinkBroken)); }

        public virtual string Mass
        {
            get => mass;
            set { SetProperty(ref mass, value, () => Mass); }
        }

        public bool Modified
        {
            get => modified;
            set { SetProperty(ref modified, value, () => Modified); }
        }

        public virtual string ModifiedBy
        {
            get => modifiedBy;
            set { SetProperty(ref modifiedBy, value, () => ModifiedBy); }
        }

        /// <summary>
        /// Setting Name can do more than store the value: depending on a company setting it can
        /// also overwrite EID and write the file.
        /// </summary>
        public virtual string Name
        {
            get => name; 
            set
            {
                // Dispatcher.Invoke runs the assignment on the UI thread and waits for it. Send
                // priority runs it ahead of queued work, so Name already holds the new value when
                // the EID step below reads value. This needs Application.Current to be non-null.
                Application.Current.Dispatcher.Invoke(() => SetProperty(ref name, value, () => Name), System.Windows.Threading.DispatcherPriority.Send);
                // When the company setting asks for it, EID mirrors the name, and the file is
                // written with default saving on every name assignment. Update methods set Name
                // first, so this write can happen before the rest of their fields are copied.
                if (CompanySettings.ShouldChangeEidToName)
                {
                    EID = value;
                    WriteToFile();
                }
            }
        }

        /// <summary>
        /// Also marshalled to the UI thread, at the dispatcher's default priority rather than Send.
        /// </summary>
        public string CustomPropertyName
        {
            get => customPropertyName;
            set
            {
                Application.Current.Dispatcher.Invoke(() => SetProperty(ref customPropertyName, value, () => CustomPropertyName));
            }
        }

        /// <summary>
        /// Assigned only by the Category setter here, just before a change, so it holds the
        /// category that was replaced most recently.
        /// </summary>
        public Category PreviousCategory { get; set; }

        /// <summary>
        /// ProcurementChanged fires on every assignment, not only on changes.
        /// </summary>
        public virtual string Procurement
        {
            get => procurement;
            set
            {
                SetProperty(ref procurement, value, () => Procurement);
                ProcurementChanged?.Invoke(this, value);
            }
        }

        public int ReleasesCount
        {
            get => releasesCount;
            set { SetProperty(ref releasesCount, value, () => ReleasesCount); }
        }

        public string ReleasedRevision
        {
            get => releasedRevision;
            set { SetProperty(ref releasedRevision, value, () => ReleasedRevision); }
        }

        public ObservableCollection<IReference> References { get; set; }

        public string RestoreVariantGroup
        {
            get => restorevariantgroup;
            set { SetProperty(ref restorevariantgroup, value, () => RestoreVariantGroup); }
        }

        public bool ResyncNameIsTaken
        {
            get => resyncNameIsTaken;
            set { SetProperty(ref resyncNameIsTaken, value, () => ResyncNameIsTaken); }
        }

        /// <summary>
        /// Unlike its neighbours this setter assigns the field directly, so no change notification
        /// is raised when it changes.
        /// </summary>
        public bool RequireResync
        {
            get => requireResync;
            set { requireResync = value; }
        }

        public virtual string Revision
        {
            get => revision;
            set { SetProperty(ref revision, value, () => Revision); }
        }

        public string NextRevision
        {
            get => nextRevision;
            set { SetProperty(ref nextRevision, value, () => NextRevision); }
        }

        public string RevisionComment
        {
            get => revisionComment;
            set { SetProperty(ref revisionComment, value, () => RevisionComment); }
        }

        public bool RevisionControlVisibility
        {
            get => revisionControlVisibility;
            set { SetProperty(ref revisionControlVisibility, value, () => RevisionControlVisibility); }
        }

        public bool SaveAsRevision
        {
            get => saveAsRevision;
            set { SetProperty(ref saveAsRevision, value, () => SaveAsRevision); }
        }

        public ObservableCollection<ISpecification> Specifications
        {
            get => specs;
            set { SetProperty(ref specs, value, () => Specifications); }
        }

        /// <summary>
        /// StatusChanged fires after every assignment, including repeats and the reset to DESIGN
        /// done on removal.
        /// </summary>
        public virtual Status Status
        {
            get { return status; }
            set
            {
                SetProperty(ref status, value, () => Status);
                StatusChanged?.Invoke(this, value);
            }
        }

        public bool StatusUpdateSyncVisibility
        {
            get => statusUpdateSyncVisibility;
            set { SetProperty(ref statusUpdateSyncVisibility, value, () => StatusUpdateSyncVisibility); }
        }

        public string SurfaceArea
        {
            get => surfaceArea;
            set { SetProperty(ref surfaceArea, value, () => SurfaceArea); }
        }

        public SyncStates Sync
        {
            get => sync;
            set { SetProperty(ref sync, value, () => Sync); }
        }

        public string SyncMessage
        {
            get => syncMessage;
            set { SetProperty(ref syncMessage, value, () => SyncMessage); }
        }

        public string TreeViewCPN
        {
            get => treeViewCPN;
            set { SetProperty(ref treeViewCPN, value, () => TreeViewCPN); }
        }

        public virtual string UofM
        {
            get => uofM; 
            set { SetProperty(ref uofM, value, () => UofM); }
        }

        public virtual string UofMQty
        {
            get => uofMQty;
            set { SetProperty(ref uofMQty, value, () => UofMQty); }
        }

        public string VariantGroup
        {
            get => variantgroup; 
            set { SetProperty(ref variantgroup, value, () => VariantGroup); }
        }

        public string Volume
        {
            get => volume;
            set { SetProperty(ref volume, value, () => Volume); }
        }

        /// <summary>
        /// WorkFlowStateChanged fires on every assignment, including the null written when the
        /// property is removed.
        /// </summary>
        public virtual string WorkflowState
        {
            get => workflowState;
            set
            {
                SetProperty(ref workflowState, value, () => WorkflowState);
                WorkFlowStateChanged?.Invoke(this, value);
            }
        }
        public string LastReleasedRevision
        {
            get => lastReleasedRevision;
            set { SetProperty(ref lastReleasedRevision, value, nameof(LastReleasedRevision)); }
        }
        /// <summary>
        /// Has a private setter, so it can only be set through
        /// UpdateSupportedCustomPropertyByField, and it raises no change notification.
        /// </summary>
        public string Material { get; private set; }
        public abstract IConfiguration Configuration { get; set; }
        public virtual event EventHandler<Category> CategoryChanged;



        public event EventHandler<string> DescriptionChanged;

        public event EventHandler<string> EidChanged;

        public event EventHandler<string> ProcurementChanged;

        public event EventHandler<Status> StatusChanged;

        public virtual event EventHandler<Category> TableCategoryChanged;

        public event EventHandler<string> TableStatusChanged;

        public event EventHandler<string> WorkFlowStateChanged;

        public abstract string DrawingDocumentPath { get; }

        private static Random random = new Random();

        /// <summary>
        /// Extracts legacy metadata (not supplanted by Cynovia). This should be removed as that metadata is added to Cynovia.
        /// </summary>
        public abstract void GetLegacyCustomProperties();
        /// <summary>
        /// Extracts custom properties from file.
        /// This should be abstracted out to a service that can be used across systems.
        /// </summary>
        public abstract void GetCustomProperties();

        /// <summary>
        /// Fetched from NLog on each access; GetCurrentClassLogger names the logger after the class
        /// that makes the call.
        /// </summary>
        public ILogger Logger => LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     Writes custom properties to the file.
        ///     This should be abstracted out to a service that can be used across systems.
        /// </summary>
        /// <param name="shouldSave"></param>
        public abstract void WriteToFile(bool shouldSave = true);
        /// <summary>
        /// shouldSaveToFile lets callers clear the values without saving the file straight away.
        /// </summary>
        public abstract void ClearCustomProperties(bool shouldSaveToFile = true);
        public abstract void ClearLegacyCustomProperties();

        /// <summary>
        /// Entry point for removing by property name: names CustomPropertiesManager cannot resolve
        /// are only logged, and nothing changes.
        /// </summary>
        public void RemoveSupportedCustomPropertyByKey(string propName)
        {
            var knownProperty = CustomPropertiesManager.ResolvePropertyField(propName);
            if (knownProperty.HasValue)
            {
                RemoveSupportedCustomPropertyByField(knownProperty.Value);
            }
            else
            {
                Logger.Info($"Property name {propName} does not match any known custom property fields.");
            }
        }

        /// <summary>
        /// Clears one property, usually by writing null through its public setter, so any events
        /// and notifications that setter raises still fire.
        /// </summary>
        public void RemoveSupportedCustomPropertyByField(CustomPropertyField field)
        {
            switch (field)
            {
                case CustomPropertyField.Id:
                    ID = null;
                    break;
                case CustomPropertyField.Cpn:
                    Cpn = null;
                    break;
                case CustomPropertyField.Name:
                    // Only the custom property copy of the name is cleared; Name itself and the
                    // EID mirroring in its setter are left alone.
                    CustomPropertyName = null;
                    break;
                case CustomPropertyField.EcoAuthor:
                    ECOAuthor = null;
                    break;
                case CustomPropertyField.EcoNumber:
                    ECONumber = null;
                    break;
                case CustomPropertyField.EcoApprovers:
                    ECOApprovers = null;
                    break;
                case CustomPropertyField.EcoApprovalDate:
                    ECOApprovalDate = null;
                    break;
                case CustomPropertyField.Eid:
                    EID = null;
                    break;
                case CustomPropertyField.Revision:
                    Revision = null;
                    break;
                case CustomPropertyField.Status:
                    // Status is an enum and cannot be null, so removal resets it to DESIGN and
                    // StatusChanged fires with that value.
                    Status = Status.DESIGN;
                    break;
                case CustomPropertyField.Category:
                    // Setting null goes through the Category setter, so when a category was set,
                    // PreviousCategory keeps it and both category events fire.
                    Category = null;
                    break;
                case CustomPropertyField.Family:
                    Family = null;
                    break;
                case CustomPropertyField.Description:
                    Description = null;
                    break;
                case CustomPropertyField.Mass:
                    Mass = null;
                    break;
                case CustomPropertyField.Volume:
                    Volume = null;
                    break;
                case CustomPropertyField.LastRevision:
                    // The LastRevision field maps to LastReleasedRevision, not to LastRevision;
                    // the update method below uses the same mapping.
                    LastReleasedRevision = null;
                    break;
                case CustomPropertyField.CenterOfMassX:
                    CenterOfMassX = null;
                    break;
                case CustomPropertyField.CenterOfMassY:
                    CenterOfMassY = null;
                    break;
                case CustomPropertyField.CenterOfMassZ:
                    CenterOfMassZ = null;
                    break;
                case CustomPropertyField.Manufacturer:
                    // Clear list of manufacturers
                    Manufacturers = Enumerable.Empty<Manufacturer>();
                    break;
                case CustomPropertyField.Procurement:
                    Procurement = null;
                    break;
                case CustomPropertyField.UofM:
                    UofM = null;
                    break;
                case CustomPropertyField.UofMQty:
                    UofMQty = null;
                    break;
                case CustomPropertyField.SurfaceArea:
                    SurfaceArea = null;
                    break;
                case CustomPropertyField.WorkflowState:
                    WorkflowState = null;
                    break;
                default:
                    // Fields with no case here, such as ChangeText, Finish and Material, are only
                    // logged. Those three can be set by the update method but not cleared by this
                    // one.
                    Logger.Info($"Field {field} is not supported for removal.");
                    break;
            }

            // This line runs after every branch, the default branch included.
            Logger.Info($"Removed known property: {field}.");
        }

        /// <summary>
        /// Returns false for names that do not resolve; otherwise it returns whatever the
        /// field-based update reports.
        /// </summary>
        public bool UpdateSupportedCustomPropertyByKey(string propName, string newValue)
        {
            var knownProperty = CustomPropertiesManager.ResolvePropertyField(propName);
            if (knownProperty.HasValue)
            {
                Logger.Info($"Updating {propName} to {newValue}.");
                return UpdateSupportedCustomPropertyByField(knownProperty.Value, newValue);
            }

            Logger.Info($"Property name {propName} does not match any known custom property fields.");
            return false;
        }

        /// <summary>
        /// Returns true only when the field has a case here and its assignment completed. It
        /// returns false for fields with no case (Manufacturer, Procurement, UofM, UofMQty,
        /// SurfaceArea and WorkflowState can be removed but not updated) and for any exception.
        /// </summary>
        public bool UpdateSupportedCustomPropertyByField(CustomPropertyField field, string newValue)
        {
            try
            {
                switch (field)
                {
                    case CustomPropertyField.ChangeText:
                        ChangeText = newValue;
                        break;

                    case CustomPropertyField.Id:
                        ID = newValue;
                        break;

                    case CustomPropertyField.Cpn:
                        Cpn = newValue;
                        break;

                    // Setting Name afterwards may also overwrite EID and write the file, depending
                    // on the company setting checked in the Name setter.
                    case CustomPropertyField.Name:
                        //We need to write to both name (Solidworks field)
                        //and the custom property field (Cynovia lacks a custom property name in the db to ensure uniqueness)
                        CustomPropertyName = newValue;
                        Name = newValue;
                        break;

                    case CustomPropertyField.Description:
                        Description = newValue;
                        break;

                    case CustomPropertyField.EcoAuthor:
                        ECOAuthor = newValue;
                        break;

                    case CustomPropertyField.EcoNumber:
                        ECONumber = newValue;
                        break;

                    case CustomPropertyField.EcoApprovers:
                        ECOApprovers = newValue;
                        break;

                    case CustomPropertyField.EcoApprovalDate:
                        ECOApprovalDate = newValue;
                        break;

                    case CustomPropertyField.Eid:
                        EID = newValue;
                        break;

                    case CustomPropertyField.Revision:
                        // The em dash stands for "no revision" and becomes null; for example "—"
                        // becomes null, while "B" is stored as "B". UpdateNextRevision sends the
                        // same dash when Revision is empty.
                        Revision = newValue == "—" ? null : newValue;
                        break;

                    case CustomPropertyField.Status:
                        // Any exception from converting the text to a status is caught below and
                        // the method returns false.
                        Status = newValue.ToCynoviaStatus();
                        break;

                    case CustomPropertyField.Category:
                        // Looks the category up by name in the company's category list; what it
                        // returns for an unknown name is decided by GetCategoryFromName.
                        Category = CompanySettings.Categories.GetCategoryFromName(newValue, false);
                        break;

                    case CustomPropertyField.Family:
                        // The first family whose value equals newValue exactly, or null when none
                        // matches. Families is dereferenced here without a null check, so an
                        // exception from that is caught below and the method returns false.
                        Family =
                            CompanySettings.Families.FirstOrDefault(f =>
                                f.value == newValue);
                        break;

                    case CustomPropertyField.Finish:
                        Finish = newValue;
                        break;

                    case CustomPropertyField.Mass:
                        Mass = newValue;
                        break;

                    case CustomPropertyField.Material:
                        // The only place Material is assigned.
                        Material = newValue;
                        break;

                    case CustomPropertyField.Volume:
                        Volume = newValue;
                        break;

                    case CustomPropertyField.CenterOfMassX:
                        CenterOfMassX = newValue;
                        break;

                    case CustomPropertyField.CenterOfMassY:
                        CenterOfMassY = newValue;
                        break;

                    case CustomPropertyField.CenterOfMassZ:
                        CenterOfMassZ = newValue;
                        break;

                    case CustomPropertyField.LastRevision:
                        LastReleasedRevision = newValue;
                        break;

                    default:
                        Logger.Info($"Field {field} not supported.");
                        return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Warn(e, $"Tried to write {newValue} to {field}");
                return false;
            }
        }

        /// <summary>
        /// Refreshes only the name and the next revision from the server component. It does not
        /// call WriteToFile itself, although the Name setter may.
        /// </summary>
        public async Task UpdateCachedPropertiesOnly(GraphQLCodeGen.Types.Component graphQlComponent)
        {
            // A null argument throws before any property is touched.
            graphQlComponent = graphQlComponent ?? throw new ArgumentNullException(nameof(graphQlComponent));

            // Runs before UpdateNextRevision, whose error logs include Name.
            Name = graphQlComponent.name;

            await UpdateNextRevision();
        }

        /// <summary>
        ///     Updates the metadata object with Component Graph Object and writes the custom properties to the file.
        /// </summary>
        /// <param name="graphQlComponent"></param>
        public async Task Update(CreateComponentOutput graphQlComponent)
        {
            // A null argument throws before any property is touched, so a failed call never leaves
            // the object partly updated.
            graphQlComponent = graphQlComponent ?? throw new ArgumentNullException(nameof(graphQlComponent));

            // Both name properties get the same value so the file field and the custom property
            // agree.
            Name = graphQlComponent.name;
            CustomPropertyName = graphQlComponent.name;
            Cpn = graphQlComponent.cpn;
            ID = graphQlComponent.id;

            /* Note: Status, Category and Family are DISTINCT types in Vault and
             * your code MUST convert the value found in Cynovia to the value for
             * the the same 'category' for Vault. */
            Status = graphQlComponent.status.ToCynoviaStatus();

            // An empty server revision is stored as null, matching the em-dash handling in the
            // field-based update.
            Revision = string.IsNullOrEmpty(graphQlComponent.revision) ? null : graphQlComponent.revision;

            // Exact name match against the company category list, or null when none matches; the
            // Category setter raises its events only when this differs from the current category.
            Category = CompanySettings.Categories.List.FirstOrDefault(v => v.Name == graphQlComponent.category);
            // Null when the company has no families or none matches.
            Family = CompanySettings.Families?.FirstOrDefault(f =>
                f.value == graphQlComponent.family);

            /* NOTE: The Component EID is always empty when a new part is
             * created. After a release or change order Cynovia will return a
             * value. The local value being blank is not a problem and we can
             * safely ignore the write errors associated with this.
             */
            EID = graphQlComponent.eid ?? string.Empty;

            // Awaits the latest released revision, looked up with the GraphQL client, before the
            // next revision is computed.
            LastReleasedRevision = await graphQlComponent.GetLatestRevision(CynoviaGraphQlClient);
            // Must run after ID, Status and Revision are assigned, because it sends those three
            // values to the gateway.
            await UpdateNextRevision();
            // Called last so the file write sees every field copied above.
            WriteToFile();
        }

        /// <summary>
        ///     Updates the metadata object with Component Graph Object and writes the custom properties to the file.
        /// </summary>
        /// <param name="graphQlComponent"></param>
        public async Task Update(UpdateComponentOutput graphQlComponent)
        {
            // The same steps as the CreateComponentOutput overload, applied to the result of an
            // update; the order matters for the same reasons.
            graphQlComponent = graphQlComponent ?? throw new ArgumentNullException(nameof(graphQlComponent));

            Name = graphQlComponent.name;
            CustomPropertyName = graphQlComponent.name;
            Cpn = graphQlComponent.cpn;
            ID = graphQlComponent.id;

            /* Note: Status, Category and Family are DISTINCT types in Vault and
             * your code MUST convert the value found in Cynovia to the value for
             * the the same 'category' for Vault. */
            Status = graphQlComponent.status.ToCynoviaStatus();

            // An empty server revision becomes null.
            Revision = string.IsNullOrEmpty(graphQlComponent.revision) ? null : graphQlComponent.revision;

            // Category by exact name, or null when none matches.
            Category = CompanySettings.Categories.List.FirstOrDefault(v => v.Name == graphQlComponent.category);
            Family = CompanySettings.Families?.FirstOrDefault(f =>
                f.value == graphQlComponent.family);

            /* NOTE: The Component EID is always empty when a new part is
             * created. After a release or change order Cynovia will return a
             * value. The local value being blank is not a problem and we can
             * safely ignore the write errors associated with this.
             */
            EID = graphQlComponent.eid ?? string.Empty;

            // The latest released revision is fetched before the next revision is computed.
            LastReleasedRevision = await graphQlComponent.GetLatestRevision(CynoviaGraphQlClient);
            await UpdateNextRevision();
            // The file is written only after every field is set.
            WriteToFile();
        }

        /// <summary>
        ///     Updates the metadata object with Component Graph Object and writes the custom properties to the file.
        /// </summary>
        /// <param name="graphQlComponent"></param>
        public async Task Update(GraphQLCodeGen.Types.Component graphQlComponent)
        {
            // A null argument throws before any property changes.
            graphQlComponent = graphQlComponent ?? throw new ArgumentNullException(nameof(graphQlComponent));

            Name = graphQlComponent.name;
            CustomPropertyName = graphQlComponent.name;
            // Here the CPN comes from the display value of a structured field, not from a plain
            // string.
            Cpn = graphQlComponent.cpn.displayValue;
            ID = graphQlComponent.id;

            /* Note: Status, Category and Family are DISTINCT types in Vault and
             * your code MUST convert the value found in Cynovia to the value for
             * the the same 'category' for Vault. */
            Status = graphQlComponent.status.ToCynoviaStatus();

            // This type carries the revision as revisionValue; an empty value becomes null.
            Revision = string.IsNullOrEmpty(graphQlComponent.revisionValue) ? null : graphQlComponent.revisionValue;

            Category = CompanySettings.Categories.List.FirstOrDefault(v => v.Name == graphQlComponent.category);
            Family = CompanySettings.Families?.FirstOrDefault(f =>
                f.value == graphQlComponent.family);

            /* NOTE: The Component EID is always empty when a new part is
             * created. After a release or change order Cynovia will return a
             * value. The local value being blank is not a problem and we can
             * safely ignore the write errors associated with this.
             */
            EID = graphQlComponent.eid ?? string.Empty;

            // Read from the component itself without awaiting, unlike the other two overloads.
            LastReleasedRevision = graphQlComponent.GetLatestRevisionId();

            // Only the first change order is used; without one, the ECO properties keep their
            // previous values.
            var changeOrder = graphQlComponent.changeOrders?.FirstOrDefault();
            if (changeOrder != null)
            {
                // Null when the creator is missing.
                ECOAuthor = changeOrder.creator?.email;
                ECONumber = changeOrder.con?.displayValue;
                // Takes the latest APPROVED history entry by creation time, formatted with the
                // current culture's short date. For example, approvals created on two different
                // days give the later day. The result is null when history is missing or has no
                // approvals.
                ECOApprovalDate = changeOrder.history
                    ?.Where(y => y?.action == ChangeOrderAction.APPROVED)
                    .OrderBy(x => x?.created)
                    .LastOrDefault()?.created.ToShortDateString();

                // Joins approver emails with ", "; for approvers A and B this gives "A, B". A null
                // approvers list gives an empty string, and an approver without a user or email
                // contributes an empty entry.
                ECOApprovers = string.Join(", ", changeOrder.approvers?.Select(x => x?.user?.email) ?? Enumerable.Empty<string>());
            }

            // Runs after Status, Revision and ID are set from this component.
            await UpdateNextRevision();

            // The PDM file record is updated only when the document has one; the server's pdm
            // data, which may be null, is passed along with the current user.
            if (Configuration.Document.PdmFile != null)
            {
                Configuration.Document.PdmFile.Update(graphQlComponent?.cad?.pdm, User);
            }

            // Writes the file after all fields, ECO details and the PDM update are done.
            WriteToFile();
        }

        /// <summary>
        /// Asks the gateway for the revision that follows the current one for this ID and status,
        /// and stores it in NextRevision. Failures are only logged and leave NextRevision as it
        /// was.
        /// </summary>
        private async Task UpdateNextRevision()
        {
            // An empty Revision is sent as an em dash; for example null becomes "—", and "A" is
            // sent unchanged.
            var rev = string.IsNullOrEmpty(Revision) ? "—" : Revision;
            var nextRevResponse = await GatewayClient.GetNextRevision(ID, Status.ToStatusInput(), rev);

            if (nextRevResponse != null)
            {
                var data = nextRevResponse.Data?.getNextRevision;

                if (data != null)
                {
                    // An empty returned revision is stored as null.
                    NextRevision = string.IsNullOrEmpty(data.revision) ? null : data.revision;
                }
                else
                {
                    // No data came back: any server errors are logged as messages, otherwise the
                    // missing data itself is logged.
                    if (nextRevResponse.Errors != null)
                    {
                        var errors = GatewayClient.GetErrorMessages(nextRevResponse.Errors);
                        Logger?.Error($"GetNextRevision returned these errors for ID: {ID} Name: {Name} Status: {Status.ToStatusInput()} Revision: {Revision} \n Error Messages: {string.Join(" , ", errors)}");
                    }
                    else
                    {
                        Logger?.Error($"GetNextRevision returned no data and no errors for ID: {ID} Name: {Name} Status: {Status.ToStatusInput()} Revision: {Revision}");
                    }
                }               
            }
            else
            {
                // The gateway call itself returned null, so there is no data and no errors to
                // read.
                Logger?.Error($"GetNextRevision returned null for ID: {ID} Name: {Name} Status: {Status.ToStatusInput()} Revision: {Revision}");
            }
        }
    }
}
