/*
 * Wraps one configuration as a bindable grid row. Update copies the configuration's metadata (id,
 * name, category, part number, revision and status) into the row's properties. It then subscribes
 * to the metadata's PropertyChanged, so later metadata edits flow back into the row. Choosing a
 * category other than the loaded one clears the part number, and choosing the loaded one again
 * restores it. Picking a next status that differs from the current one asks the gateway client for
 * the matching next revision. Several setters marshal onto the WPF dispatcher so the row can be
 * updated from background threads.
 */
using Cynovia.APIGateway;
using GraphQLCodeGen.GatewayTypes;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Helpers;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Categories = PLM_CAD.Core.Models.Categories;
using IComponent = PLM_CAD.Core.Models.Components.IComponent;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class ComponentGridItemViewModel : BindableBase, IComponentGridItemViewModel
    {
        public DelegateCommand<string> NavigateToUrlCommand
        {
            get
            {
               return new DelegateCommand<string>(url => Config.ShowInWebApp());
            }
        }

        private readonly Categories categories;
        private Category category;
        private Category originalCategory;
        private string cpn;
        private string id;
        private string originalCpn;

        private bool isCpnLoading;

        public bool IsNextRevisionValid { get => isNextRevisionValid; set => SetProperty(ref isNextRevisionValid, value); }

        private bool isNextRevisionValid;

        public ObservableCollection<string> RevisionInvalidReasons { get => revisionInvalidReasons; set => SetProperty(ref revisionInvalidReasons, value); }

        private ObservableCollection<string> revisionInvalidReasons;

        private string name;
        private string revision;
        private string nextRevision;
        private string workflowState = "Design";
        private string status = "Design";
        private string nextStatus = "Design";
        private bool isChecked;

        public IEventAggregator EventAggregator { get; private set; }
        public IApplicationSettings ApplicationSettings { get; private set; }
        public IGatewayClient GatewayClient { get; private set; }

        public ComponentGridItemViewModel(IConfiguration config, ICompanySettings companySettings, IApplicationSettings applicationSettings, IEventAggregator eventAggregator, IGatewayClient gatewayClient)
        {
            // Update runs before the services below are assigned. It uses none of them, because it
            // sets NextStatus equal to Status and so never calls GetNextRevision.
            Update(config);
            isNextRevisionValid = true;
            RevisionInvalidReasons = new ObservableCollection<string>();
            this.ApplicationSettings = applicationSettings;
            this.categories = companySettings.Categories;
            this.GatewayClient = gatewayClient;
            this.EventAggregator = eventAggregator;

        }
        public void Update(IConfiguration config)
        {
            // The handler is detached from the previous metadata before Config can be replaced, so
            // a row pointed at another configuration stops following the old one's changes.
            if (this.MetadataChanged != null)
            {
                this.MetadataChanged.PropertyChanged -= MetaNotifyPropertyChanged_PropertyChanged;
            }
            // With a null config or missing metadata the row keeps its current values, but it no
            // longer follows the old metadata, since the handler was removed above.
            if (config?.Metadata != null)
            {
                this.Config = config;
                this.Id = config.Metadata.ID;
                this.Name = config.Metadata.Name;
                // The loaded category and part number are kept separately so SetCategory can
                // restore the part number when the user returns to the loaded category.
                this.originalCategory = config.Metadata.Category;
                this.Category = this.originalCategory;
                this.originalCpn = config.Metadata.Cpn;
                // Cpn is assigned after Category because the Category setter writes Cpn itself,
                // using the previous originalCpn. This line then puts the loaded part number in
                // place.
                this.Cpn = this.originalCpn;
                // The row counts as checked when the configuration itself is checked or when any
                // component instance in its document is checked.
                this.IsChecked = (config.AssemblyRowData.IsChecked || config.Document.ComponentInstances.Any<IComponent>(c => c.AssemblyRowData.IsChecked));
                this.Revision = config.Metadata.Revision;
                this.NextRevision = config.Metadata.NextRevision;
                this.Status = config.Metadata.Status.GetDescription();
                // NextStatus starts equal to Status, so its setter sees no change and does not
                // request a next revision.
                this.NextStatus = config.Metadata.Status.GetDescription();

                this.MetadataChanged.PropertyChanged += MetaNotifyPropertyChanged_PropertyChanged;
            }
        }
        /// <summary>
        /// Exposes the metadata only as INotifyPropertyChanged, so Update can attach and detach the
        /// handler. It is null until a configuration with metadata has been loaded.
        /// </summary>
        INotifyPropertyChanged MetadataChanged
        {
            get
            {
                return this.Config?.Metadata;
            }
        }

        public IConfiguration Config { get; private set; }

        /// <summary>
        /// Part documents get the part category list, and every other document type gets the
        /// assembly list.
        /// </summary>
        public IEnumerable<Category> CategoryList
        {
            get
            {
                if (this.Config.Document.Type == DocumentType.Part)
                {
                    return categories.PartList;
                }
                return categories.AssemblyList;
            }
        }

    
        public IEnumerable<string> StatusList
        {
            get
            {
                return GetAvailibleStatuses();
            }
         
        }
        /// <summary>
        /// Offers the current status plus the ones after it, in the order Design, Prototype,
        /// Production, Obsolete. For example, a Prototype item gets Prototype, Production and
        /// Obsolete. Any status without its own case, Obsolete included, gets all four.
        /// </summary>
        private IEnumerable<string> GetAvailibleStatuses()
        {
            switch (this.Config.Metadata.Status)
            {
                case Enum_e.Status.DESIGN:
                    return new List<string> { Enum_e.Status.DESIGN.GetDescription(), Enum_e.Status.PROTOTYPE.GetDescription(), Enum_e.Status.PRODUCTION.GetDescription(), Enum_e.Status.OBSOLETE.GetDescription() };
                case Enum_e.Status.PROTOTYPE:
                    return new List<string> { Enum_e.Status.PROTOTYPE.GetDescription(), Enum_e.Status.PRODUCTION.GetDescription(), Enum_e.Status.OBSOLETE.GetDescription() };
                case Enum_e.Status.PRODUCTION:
                    return new List<string> { Enum_e.Status.PRODUCTION.GetDescription(), Enum_e.Status.OBSOLETE.GetDescription() };
                default:
                    return new List<string> { Enum_e.Status.DESIGN.GetDescription(), Enum_e.Status.PROTOTYPE.GetDescription(), Enum_e.Status.PRODUCTION.GetDescription(), Enum_e.Status.OBSOLETE.GetDescription() };
            }
        }


        public string Id
        {
            get { return id; }
            set
            {
                SetProperty(ref id, value);
            }
        }
        public string Cpn
        {
            get { return cpn; }
            set
            {
                // Bound controls must be notified on the dispatcher thread. Calls from other
                // threads therefore go through Dispatcher.Invoke, which blocks the caller until
                // the UI thread has applied the value.
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    SetProperty(ref cpn, value);
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        return SetProperty(ref cpn, value);
                    });
                }
            }
        }
        public bool IsCpnLoading
        {
            get { return isCpnLoading; }
            set
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    SetProperty(ref isCpnLoading, value);
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        return SetProperty(ref isCpnLoading, value);
                    });
                }
            }
        }
        public string Name
        {
            get => name;
            set
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    SetProperty(ref name, value);
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        return SetProperty(ref name, value);
                    });
                }
            }
        }
        public Category Category
        {
            get { return this.category; }
            set
            {
                SetCategory(value, true);
            }
        }
        /// <summary>
        /// updateCpn is true for assignments through the Category property and false when the
        /// change is mirrored from metadata. A category reported by metadata therefore never clears
        /// or restores the part number.
        /// </summary>
        private void SetCategory(Category value, bool updateCpn)
        {
            if (updateCpn )
            {
                // Compares category codes, not instances. For example, a row loaded with code A
                // and part number P gets a null Cpn after switching to B, which also makes
                // CanSelect false. Switching back to A restores P, and a null category always
                // clears Cpn.
                if(value == null || value.Code != this.originalCategory?.Code)
                {
                    //Need to Update Cpn
                    Cpn = null;
                }
                else
                {
                    Cpn = this.originalCpn;
                }

            }
            if (Application.Current.Dispatcher.CheckAccess())
            {
                SetProperty(ref category, value);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    return SetProperty(ref category, value);
                });
            }
        }

        public string Type => "Assembly";
        public string Revision
        {
            get => revision;
            set
            {

                SetProperty(ref revision, value);
            }
        }
        public string NextRevision
        {
            get => nextRevision;
            set
            {
                SetProperty(ref nextRevision, value);
            }
        }
        public string WorkflowState
        {
            get => workflowState;
            set
            {
                SetProperty(ref this.workflowState, value);
            }
        }
        public string Status
        {
            get { return status; }
            set
            {
                SetProperty(ref this.status, value);
            }
        }
      
        public string NextStatus
        {
            get { return nextStatus; }
            set
            {
                // Only a status different from the current one triggers a lookup. The call is not
                // awaited, so NextStatus changes at once and NextRevision follows when the gateway
                // replies.
                if (value != this.Status)
                {
                    GetNextRevision(value);
                }
                SetProperty(ref this.nextStatus, value);
            }
        }

        /// <summary>
        /// Asks the gateway which revision this item would get at nextStatus, starting from its
        /// current revision.
        /// </summary>
        public async Task GetNextRevision(string nextStatus)
        {
            string rev = this.Revision;
            // When there is no current revision, a move to Production or Obsolete sends "—" as the
            // current revision. Other statuses send the null or empty value as it is.
            if (string.IsNullOrEmpty(rev))
            {
                if(nextStatus == "Production" || nextStatus == "Obsolete")
                {
                    rev = "—";
                }
            }
            GetNextRevisionOutput result = (await GatewayClient.GetNextRevision(this.Id, nextStatus.ToCynoviaStatus().ToStatusInput(), rev)).Data?.getNextRevision;

            // A response whose Data or getNextRevision is null leaves NextRevision unchanged.
            if(result != null)
            {
                // An empty revision string from the gateway is stored as null.
                NextRevision = string.IsNullOrEmpty(result.revision) ? null : result.revision;
            }
        }

        /// <summary>
        /// This property is static, so one value is shared by every row.
        /// </summary>
        public static ComponentGridItemViewModel LastCheckedItem { get; set; }
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // Only a real change raises OnCheckedChanged, so assigning the same value twice
                // notifies nobody. The event is raised with null arguments.
                if (isChecked != value)
                {
                    SetProperty(ref isChecked, value);
                    OnCheckedChanged?.Invoke(this, null);
                }
            }
        }
        public event PropertyChangedEventHandler OnCheckedChanged;

        public bool HasValidCategory
        {
            get
            {
                // A category without a code counts as invalid, just like no category at all.
                return this.Category != null && !String.IsNullOrEmpty(this.Category.Code);
            }
        }

        public bool CanSelect
        {
            get
            {
                // A row whose part number is null, empty or whitespace cannot be selected.
                return !String.IsNullOrWhiteSpace(this.Cpn);
            }
        }

        /// <summary>
        /// Mirrors metadata changes into the row by matching the changed property name. Only the
        /// names listed here are copied. ID is matched by the literal "ID". Category goes through
        /// SetCategory with updateCpn false, so it leaves Cpn alone.
        /// </summary>
        private void MetaNotifyPropertyChanged_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Name))
            {
                this.Name = Config.Metadata.Name;
            }
            if (e.PropertyName == nameof(Cpn))
            {
                this.Cpn = Config.Metadata.Cpn;
            }
            if (e.PropertyName == nameof(Name))
            {
                this.Name = Config.Metadata.Name;
            }
            if (e.PropertyName == nameof(Cpn))
            {
                this.Cpn = Config.Metadata.Cpn;
            }
            if (e.PropertyName == nameof(Revision))
            {
                this.Revision = Config.Metadata.Revision;
            }
            if (e.PropertyName == nameof(Status))
            {
                this.Status = Config.Metadata.Status.GetDescription();
            }
            if (e.PropertyName == "ID")
            {
                this.Id = Config.Metadata.ID;
            }
            if (e.PropertyName == nameof(Category))
            {
                this.SetCategory(Config.Metadata.Category, false);
            }
            if (e.PropertyName == nameof(NextRevision))
            {
                this.NextRevision = Config.Metadata.NextRevision;
            }

        }
        /// <summary>
        /// Refreshes workflow state, revision and status from a component returned by the API. The
        /// status is converted to its description text, as Update does. NextStatus and NextRevision
        /// are left untouched.
        /// </summary>
        public void Update(GraphQLCodeGen.Types.Component comp)
        {
            this.WorkflowState = comp.workflowState;
            this.Revision = comp.revisionValue;
            this.Status = comp.status.ToCynoviaStatus().GetDescription();
        }
    }
}
