/*
 * Holds the state for a component information page as bindable properties set through SetProperty:
 * a table of components, the components checked in it, and flags, counts and text fields for bulk
 * category, procurement and release input. The container-taking constructor replaces CheckedItems
 * with the component repository's CheckedComponents. The constructor that also takes a
 * TreeViewPopupViewModel stores it as Popup and listens to this object's own PropertyChanged.
 * ComponentManager and ComponentRepo are resolved through the Container property on every read.
 * Status messages are shown in a modal popup window built anew for each call.
 */
using PLM_CAD.Core.Enum_e;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using IComponent = PLM_CAD.Core.Models.Components.IComponent;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.WPF.Events;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Prism.Regions;
using Unity;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using PLM_CAD.Core.Views;

namespace PLM_CAD.Core.ViewModels
{
    public class ComponentInformationPageViewModel : ViewModelBase
    {

        /// <summary>
        /// Both resolutions need Container to be set; within this class only the single-argument
        /// constructor assigns it.
        /// </summary>
        public IComponentManager ComponentManager => Container.Resolve<IComponentManager>();
        public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();
        public IUnityContainer Container { get; set; }

        /// <summary>
        /// In the container constructor this is replaced by the object that the repository's
        /// CheckedComponents returns; the other constructors keep the empty collection created
        /// here.
        /// </summary>
        private ObservableCollection<IComponent> checkedItems = new ObservableCollection<IComponent>();
        public ObservableCollection<IComponent> CheckedItems
        {
            get { return checkedItems; }
            set { SetProperty(ref checkedItems, value); }
        }

        private ObservableCollection<IComponent> tableItems = new ObservableCollection<IComponent>();
        public ObservableCollection<IComponent> TableItems
        {
            get { return tableItems; }
            set { SetProperty(ref tableItems, value); }
        }

        /// <summary>
        /// Holds the most recently opened status popup; each call to OpenGenericStatusMessagePopup
        /// replaces it.
        /// </summary>
        private PLM_CAD.Core.Views.GenericStatusMessagePopup genericStatusMessagePopup;
        private readonly IEventAggregator eventAggregator;
        private bool minimized;
        public bool Minimized { get { return minimized; } set { SetProperty(ref minimized, value); } }

        private bool isCynoviaPdmEnabled;
        public bool IsCynoviaPdmEnabled
        {
            get { return isCynoviaPdmEnabled; }
            set { SetProperty(ref isCynoviaPdmEnabled, value); }
        }

        private bool showStateField;
        public bool ShowStateField { get { return showStateField; } set { SetProperty(ref showStateField, value); } }

        private bool allTableItemsChecked;
        public bool AllTableItemsChecked
        {
            get
            {
                return allTableItemsChecked;
            }
            set
            {
                // SetProperty runs first so the new value is stored and announced.
                // ToggleAllCheckBoxes is then called on every assignment, including one that
                // repeats the current value.
                SetProperty(ref allTableItemsChecked, value);
                ToggleAllCheckBoxes(this, value);
               

            }
        }

        private bool allReleasedBtn;
        public bool AllReleasedBtn { get { return allReleasedBtn; } set { SetProperty(ref allReleasedBtn, value); } }

        private bool allChecked = true;
        public bool? AllChecked
        {
            get
            {
                return allChecked;
            }
            set
            {

            }
        }
        private int releaseErrorCount;
        public int ReleaseErrorCount { get { return releaseErrorCount; } set { SetProperty(ref releaseErrorCount, value); } }

        private string releaseEmailList;
        public string ReleaseEmailList { get { return releaseEmailList; } set { SetProperty(ref releaseEmailList, value); } }

        private string releaseNotes;
        public string ReleaseNotes { get { return releaseNotes; } set { SetProperty(ref releaseNotes, value); } }

        private int syncedCount;
        public int SyncedCount{ get { return syncedCount; } set { SetProperty(ref syncedCount, value); } }

        private bool componentsCheckedChanged;
        public bool ComponentsCheckedChanged { get { return componentsCheckedChanged; } set { SetProperty(ref componentsCheckedChanged, value); } }

        private bool validTreeComponentsSelectionForCategoryComboBox;
        public bool ValidTreeComponentsSelectionForCategoryComboBox { get { return validTreeComponentsSelectionForCategoryComboBox; } set { SetProperty(ref validTreeComponentsSelectionForCategoryComboBox, value); } }

        private bool validTableCategorySelectionForContinueButton;
        public bool ValidTableCategorySelectionForContinueButton { get { return validTableCategorySelectionForContinueButton; } set { SetProperty(ref validTableCategorySelectionForContinueButton, value); } }

        /// <summary>
        /// Starts true, so the page begins in edit mode until something sets it otherwise.
        /// </summary>
        private bool editMode = true;
        public bool EditMode { get { return editMode; } set { SetProperty(ref editMode, value); } }

        private bool isBusy;
        public bool IsBusy { get { return isBusy; } set { SetProperty(ref isBusy, value); } }

        private bool startRelease;
        public bool StartRelease { get { return startRelease; } set { SetProperty(ref startRelease, value); } }

        private bool buyProcurement;
        public bool BuyProcurement { get { return buyProcurement; } set { SetProperty(ref buyProcurement, value); } }

        /// <summary>
        /// These start at -1 and empty before any index or procurement value is recorded; as public
        /// fields they raise no change notification.
        /// </summary>
        public int lastSelectedIndex = -1;
        public string lastSelectedProcurement = "";

        private string bulkCategory = string.Empty;
        public string BulkCategory { get { return bulkCategory; } set { SetProperty(ref bulkCategory, value); } }

        private DelegateCommand removeReleaseItemCommand;
        public DelegateCommand RemoveReleaseItemCommand => removeReleaseItemCommand ??
          (removeReleaseItemCommand = new DelegateCommand(ExecuteRemoveReleaseItemCommand, () => true));


        void ExecuteRemoveReleaseItemCommand()
        {
          
        }

        private bool showTableIcons;
        public bool ShowTableIcons
        {
            get
            {
                return showTableIcons;
            }
            set
            {
               

                SetProperty(ref showTableIcons, value);
            }
        }


        private DelegateCommand removeTableItemCommand;
        public DelegateCommand RemoveTableItemCommand => removeTableItemCommand ??
          (removeTableItemCommand = new DelegateCommand(ExecuteRemoveTableItemCommand, () => true));

        void ExecuteRemoveTableItemCommand()
        {

        }

       
        void Bulk_CategoryChanged(object sender, string e)
        {

        }
        void processOnBulkCategoryChange(object sender, string e)
        {
           
        }
        
       
        public void PullPartSelectionChanged(object sender, string e)
        {
           

        }
        void processOnBulkStatusChange(object sender, string e)
        {
           
        }

        void Document_StatusChanged(object sender, PLM_CAD.Core.Enum_e.Status e)
        {
           
        }

        void processOnDocumentStatusChange(object sender, Status e)
        {
            
        }
        

        void Data_CategoryChanged(object sender, string e)
        {
           

        }
        void processOnCategoryChange(object sender, string e)
        {
           
        }

        void Data_StatusChanged(object sender, string e)
        {
            

        }

        void processOnStatusChange(object sender, string e)
        {
           

        }
        void OpenGenericStatusMessagePopup(Enums.WindowIconState icon, string title, string message)
        {
            // Each message gets a new window whose own view model carries the icon, title and
            // text; Topmost and ShowActivated keep it above other windows and focused when shown.
            genericStatusMessagePopup = new GenericStatusMessagePopup
            {
                DataContext = new GenericStatusMessagePopupViewModel(icon, title, message),
                ShowActivated = true,
                Topmost = true
            };

            // ShowDialog blocks the caller until the popup is closed, so code after a call to this
            // method runs only once the user dismisses it.
            genericStatusMessagePopup.ShowDialog();
        }

        private ObservableCollection<IMetadata> backupComponentsData = new ObservableCollection<IMetadata>();
        public ObservableCollection<IMetadata> BackupSourceData { get { return backupComponentsData; } set { SetProperty(ref backupComponentsData, value); } }

        /// <summary>
        /// Starts true, before any items have been loaded.
        /// </summary>
        private bool isEmpty = true;
        public bool IsEmpty { get { return isEmpty; } set { SetProperty(ref isEmpty, value); } }

        private TreeViewPopupViewModel popupViewModel;

        public TreeViewPopupViewModel Popup
        {
            get { return popupViewModel; }
            set { SetProperty(ref popupViewModel, value); }
        }

        public bool HasShownReadOnlyMessage { get; private set; }

        public ComponentInformationPageViewModel(IUnityContainer container)
        {
            // Container has to be assigned before the next line, because ComponentRepo resolves
            // through it.
            Container = container;
            CheckedItems = ComponentRepo.CheckedComponents;
        }

        /// <summary>
        /// Leaves every field at its initialiser and Container unset.
        /// </summary>
        public ComponentInformationPageViewModel()
        {
        }

        public ComponentInformationPageViewModel(TreeViewPopupViewModel cardPopupViewModel, IUnityContainer container) : base(container)
        {

            Popup = cardPopupViewModel;
            // Every SetProperty in this class that reports a change also reaches this handler,
            // because the instance listens to its own PropertyChanged.
            PropertyChanged += TreeViewViewModel_PropertyChanged;
        }


        private void TreeViewViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        void ToggleAllCheckBoxes(object sender, bool val)
        {
        }

        /// <summary>
        /// Static, so one list is shared by every instance of this view model and lives as long as
        /// the process.
        /// </summary>
        public static List<string> componentsToBeReleased = new List<string>();


    }
}
