/*
 * Backs the data card for one selected component in a Prism WPF view. Selection and bulk-mode
 * events from the event aggregator set SourceComponent and Message. The procurement commands write
 * straight into SourceComponent.ActiveConfiguration.Metadata, and the revision modal commands copy
 * RevisionValue and RevisionComment into that same metadata. Exiting edit mode either rebuilds the
 * metadata from BackUpData, or marks it CardChanged and runs SyncCommand, and then detaches the
 * handlers that BindEvent attached. The procurement, revision-update and exit-edit commands
 * dereference SourceComponent and its active configuration without a check, so they assume a
 * component is selected; only SyncCommand's CanExecute tests SourceComponent for null.
 */
using Cynovia.GraphQl.Client;
using Cynovia.PlmApi.Client;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using PLM_CAD.Core.Enum_e;
using Unity;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using IComponent = PLM_CAD.Core.Models.Components.IComponent;
using PLM_CAD.Core.WPF.Events;
using PLM_CAD.Core.Views;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace PLM_CAD.Core.ViewModels
{
    public class CardViewModel : ViewModelBase
    {

        /// <summary>
        /// Resolved from the container on every read, because the expression-bodied property calls
        /// Resolve each time instead of storing the result.
        /// </summary>
        public ICynoviaGraphQlClient Client => Container.Resolve<ICynoviaGraphQlClient>();

        private DelegateCommand attachDocumentsCommand;
        /// <summary>
        /// Built on first read and cached in the backing field, so bindings and code get the same
        /// command object each time; the other read-only command properties here follow the same
        /// lazy pattern.
        /// </summary>
        public DelegateCommand AttachDocumentsCommand =>attachDocumentsCommand ?? (attachDocumentsCommand = new DelegateCommand(ExecuteAttachDocumentsCommand, CanExecuteAttachDocumentsCommand));

        void ExecuteAttachDocumentsCommand()  
        {
            
        }

        bool CanExecuteAttachDocumentsCommand()  
        {
            return true;
        }

        private DelegateCommand<bool?> buyCommand;
        public DelegateCommand<bool?> BuyCommand =>buyCommand ?? (buyCommand = new DelegateCommand<bool?>(ExecuteBuyCommand,CanExecuteBuyCommand));

        /// <summary>
        /// The bool? parameter is ignored and the choice is stored as the literal string Buy; the
        /// Make and N/A commands below do the same with their own strings, so these commands leave
        /// Procurement holding one of three fixed spellings.
        /// </summary>
        void ExecuteBuyCommand(bool? parameter)  
        {
            SourceComponent.ActiveConfiguration.Metadata.Procurement = "Buy";
        }

        bool CanExecuteBuyCommand(bool? parameter)  
        {
            return true;
        }

        private DelegateCommand<bool?> makeCommand;
        public DelegateCommand<bool?> MakeCommand =>makeCommand ?? (makeCommand = new DelegateCommand<bool?>(ExecuteMakeCommand,CanExecuteMakeCommand));

        void ExecuteMakeCommand(bool? parameter)  
        {
            SourceComponent.ActiveConfiguration.Metadata.Procurement = "Make";
        }

        bool CanExecuteMakeCommand(bool? parameter)  
        {
            return true;
        }

        private DelegateCommand<bool?> notAvailableCommand;
        public DelegateCommand<bool?> NotAvailableCommand =>notAvailableCommand ?? (notAvailableCommand = new DelegateCommand<bool?>(ExecuteNotAvailableCommand,CanExecuteNotAvailableCommand));

        void ExecuteNotAvailableCommand(bool? parameter)  
        {
            SourceComponent.ActiveConfiguration.Metadata.Procurement = "N/A";
        }

        bool CanExecuteNotAvailableCommand(bool? parameter)  
        {
            return true;
        }

        private DelegateCommand thirdPartyStorageCommand;
        public DelegateCommand ThirdPartyStorageCommand =>thirdPartyStorageCommand ?? (thirdPartyStorageCommand = new DelegateCommand(ExecuteThirdPartyStorageCommand, CanExecuteThirdPartyStorageCommand));

        void ExecuteThirdPartyStorageCommand()  
        {
            
        }

        bool CanExecuteThirdPartyStorageCommand()  
        {
            return true;
        }

        private DelegateCommand rightCommand;
        /// <summary>
        /// RightCommand and LeftCommand are not built in this class; they hold whatever is assigned
        /// to them and raise PropertyChanged, so a bound button picks up a newly assigned command.
        /// </summary>
        public DelegateCommand RightCommand { get { return rightCommand; } set { SetProperty(ref rightCommand, value); } }

        private DelegateCommand leftCommand;
        public DelegateCommand LeftCommand { get { return leftCommand; } set { SetProperty(ref leftCommand, value); } }

        private bool revisionModalVisibility;
        public bool RevisionModalVisibility { get { return revisionModalVisibility; } set { SetProperty(ref revisionModalVisibility, value); } }

        private bool revisionControlVisibility;
        public bool RevisionControlVisibility { get { return revisionControlVisibility; } set { SetProperty(ref revisionControlVisibility, value); } }
    
        private bool enableRevisionControl;
        public bool EnableRevisionControl { get { return enableRevisionControl; } set { SetProperty(ref enableRevisionControl, value); } }

        private bool showRevisionButton;
        public bool ShowRevisionButton { get { return showRevisionButton; } set { SetProperty(ref showRevisionButton, value);  } }

        private bool disableEditBtn;
        public bool DisableEditBtn { get { return disableEditBtn; } set { SetProperty(ref disableEditBtn, value); } }

        private string editBtnToolTip = "Edit";
        public string EditBtnToolTip { get { return editBtnToolTip; } set { SetProperty(ref editBtnToolTip, value); } }

        private string revisionValue;
        public string RevisionValue { get { return revisionValue; } set { SetProperty(ref revisionValue, value); } }

        private string revisionComment;
        public string RevisionComment { get { return revisionComment; } set { SetProperty(ref revisionComment, value); } }

        private DelegateCommand syncCommand;
        public DelegateCommand SyncCommand => syncCommand ??
          (syncCommand = new DelegateCommand(ExecuteSyncCommand, CanExecuteSyncCommand));

        async void ExecuteSyncCommand()
        {
        }

        bool CanExecuteSyncCommand()
        {
            // Paired with ObservesProperty in the constructor, so the sync button is enabled and
            // disabled as SourceComponent switches between a component and null.
            return SourceComponent != null;
        }
        
        bool CanExecuteSwitchToPartViewCommand()
        {
            return true;
        }

        private DelegateCommand saveAsRevisionCommand;
        public DelegateCommand SaveAsRevisionCommand => saveAsRevisionCommand ??
          (saveAsRevisionCommand = new DelegateCommand(ExecuteSaveAsRevisionCommand, CanExecuteSaveAsRevisionCommand));

        async void ExecuteSaveAsRevisionCommand()
        {
        }

        bool CanExecuteSaveAsRevisionCommand()
        {
            return true;
        }

        private DelegateCommand cancelRevisionControlPopupCommand;
        public DelegateCommand CancelRevisionControlPopupCommand => cancelRevisionControlPopupCommand ??
            (cancelRevisionControlPopupCommand = new DelegateCommand(ExecuteCancelRevisionControlPopupCommand, CanExecuteCancelRevisionControlPopupCommand));

        void ExecuteCancelRevisionControlPopupCommand()
        {
        }

        bool CanExecuteCancelRevisionControlPopupCommand()
        {
            return true;
        }

        private DelegateCommand closeRevisionControlPopupCommand;
        public DelegateCommand CloseRevisionControlPopupCommand => closeRevisionControlPopupCommand ??
            (closeRevisionControlPopupCommand = new DelegateCommand(ExecuteCloseRevisionControlPopupCommand, CanExecuteCloseRevisionPopupModalCommand));

        void ExecuteCloseRevisionControlPopupCommand()
        {
        }

        bool CanExecuteCloseRevisionPopupModalCommand()
        {
            return true;
        }

        private DelegateCommand closeRevisionCommand;
        public DelegateCommand CloseRevisionCommand => closeRevisionCommand ??
            (closeRevisionCommand = new DelegateCommand(ExecuteCloseRevisionModalCommand, CanExecuteCloseRevisionModalCommand));

        /// <summary>
        /// Cancels the revision modal: it clears both inputs so the next opening starts blank,
        /// leaves edit mode and hides the modal, without touching the component's metadata.
        /// </summary>
        void ExecuteCloseRevisionModalCommand()
        {
            RevisionValue = "";
            RevisionComment = "";
            EditMode = false;
            RevisionModalVisibility = false;
        }

        bool CanExecuteCloseRevisionModalCommand()
        {
            return true;
        }

        private DelegateCommand updateRevisionCommand;
        public DelegateCommand UpdateRevisionCommand => updateRevisionCommand ??
            (updateRevisionCommand = new DelegateCommand(ExecuteUpdateRevisionModalCommand, CanExecuteUpdateRevisionModalCommand));

        void ExecuteUpdateRevisionModalCommand()
        {
            // Edit mode is left even when the update below is skipped.
            EditMode = false;
            // Revision data is written only to a card that is currently Synced; in any other sync
            // state the modal stays open, and RevisionValue and RevisionComment keep what was
            // typed.
            if (SourceComponent.ActiveConfiguration.Metadata.Sync == SyncStates.Synced)
            {
                // Flags the metadata as changed on the card and sets SaveAsRevision, then copies
                // the typed comment and revision into it.
                SourceComponent.ActiveConfiguration.Metadata.Sync = SyncStates.CardChanged;
                SourceComponent.ActiveConfiguration.Metadata.SaveAsRevision = true;
                SourceComponent.ActiveConfiguration.Metadata.RevisionComment = RevisionComment;
                // RevisionValue must be non-null on this path, because ToString is called on it.
                SourceComponent.ActiveConfiguration.Metadata.Revision = RevisionValue.ToString();
                
                // The inputs are reset only after copying, so the typed values reach the metadata
                // before they are cleared.
                RevisionValue = "";
                RevisionComment = "";
                RevisionModalVisibility = false;
            }  
        }

        bool CanExecuteUpdateRevisionModalCommand()
        {
            return true;
        }

        /// <summary>
        /// Category and status changes get their own handlers, while Eid, workflow state,
        /// description and procurement changes all go to Data_Changed. Calling this twice attaches
        /// every handler twice, because C# events keep duplicate subscriptions.
        /// </summary>
        public void BindEvent()
        {
            SourceComponent.ActiveConfiguration.Metadata.CategoryChanged += Data_CategoryChanged;
            SourceComponent.ActiveConfiguration.Metadata.StatusChanged += Data_StatusChanged;
            SourceComponent.ActiveConfiguration.Metadata.EidChanged += Data_Changed;
            SourceComponent.ActiveConfiguration.Metadata.WorkFlowStateChanged += Data_Changed;
            SourceComponent.ActiveConfiguration.Metadata.DescriptionChanged += Data_Changed;
            SourceComponent.ActiveConfiguration.Metadata.ProcurementChanged += Data_Changed;
            // Each specification is cast to Specification, which throws InvalidCastException for
            // any other implementation; specifications added after this call are not hooked.
            foreach (var spec in SourceComponent.ActiveConfiguration.Metadata.Specifications)
            {
                ((Specification)spec).PropertyChanged += Data_SpecificationChanged;
            }
        }

        /// <summary>
        /// Detaches from whatever Metadata object ActiveConfiguration holds at the moment of the
        /// call, so it mirrors BindEvent only while that object is still the one that was bound.
        /// </summary>
        public void UnBindEvent()
        {

            SourceComponent.ActiveConfiguration.Metadata.CategoryChanged -= Data_CategoryChanged;
            SourceComponent.ActiveConfiguration.Metadata.StatusChanged -= Data_StatusChanged;
            SourceComponent.ActiveConfiguration.Metadata.EidChanged -= Data_Changed;
            SourceComponent.ActiveConfiguration.Metadata.WorkFlowStateChanged -= Data_Changed;
            SourceComponent.ActiveConfiguration.Metadata.DescriptionChanged -= Data_Changed;
            SourceComponent.ActiveConfiguration.Metadata.ProcurementChanged -= Data_Changed;
            foreach (var spec in SourceComponent.ActiveConfiguration.Metadata.Specifications)
            {
                ((Specification)spec).PropertyChanged -= Data_SpecificationChanged;
            }
        }

        private DelegateCommand<bool?> exitEditModeCommand;
        public DelegateCommand<bool?> ExitEditModeCommand =>exitEditModeCommand ?? (exitEditModeCommand = new DelegateCommand<bool?>(ExecuteExitEditModeCommand,CanExecuteExitEditModeCommand));

        /// <summary>
        /// The parameter selects the outcome: false discards edits and true keeps them. A null
        /// parameter throws InvalidOperationException at parameter.Value.
        /// </summary>
        void ExecuteExitEditModeCommand(bool? parameter)  
        {
            // Reset before either branch, so the change flag and the revision button are cleared
            // whether edits are kept or thrown away.
            SourceComponent.ActiveConfiguration.Metadata.Changed = false;
            ShowRevisionButton = false;
            if (!parameter.Value)
            {
                EditMode = false;
                // Discard path: the backup metadata becomes the active metadata, and then the
                // references and specifications are refilled from the backup lists.
                SourceComponent.ActiveConfiguration.Metadata = BackUpData;

                // References are rebuilt only when the list exists and its count differs from the
                // backup. For example, 3 current against 2 backed up clears the list, adds the 2
                // backup items and sets DocsCount to 2, while equal counts leave the list
                // untouched.
                if (SourceComponent.ActiveConfiguration.Metadata.References != null && 
                    SourceComponent.ActiveConfiguration.Metadata.References.Count != BackUpData.BackupReferences.Count)
                {
                    SourceComponent.ActiveConfiguration.Metadata.References.Clear();
                    foreach(var r in BackUpData.BackupReferences)
                    {
                        // Each backup item is cast to Reference, so a backup list holding any
                        // other type throws here.
                        SourceComponent.ActiveConfiguration.Metadata.References.Add((Reference)r);
                    }
                    SourceComponent.ActiveConfiguration.Metadata.DocsCount = BackUpData.BackupReferences.Count;
                }

                // Unlike references, specifications are cleared and refilled from the backup on
                // every discard, whatever their count.
                SourceComponent.ActiveConfiguration.Metadata.Specifications.Clear();
                foreach (var s in BackUpData.BackupSpecifications)
                {
                    SourceComponent.ActiveConfiguration.Metadata.Specifications.Add((Specification)s);
                }
            }
            else
            {
                // Keep path: only a Synced card is pushed. Its previous state is saved in
                // LastSyncStatus, it is marked CardChanged and SyncCommand runs straight away;
                // cards in any other sync state are left as they are.
                if (SourceComponent.ActiveConfiguration.Metadata.Sync == SyncStates.Synced)
                {
                    SourceComponent.ActiveConfiguration.Metadata.LastSyncStatus = SourceComponent.ActiveConfiguration.Metadata.Sync;
                    SourceComponent.ActiveConfiguration.Metadata.Sync = SyncStates.CardChanged;
                    SyncCommand.Execute();    
                }
            }

            // Runs on both paths, and on the discard path it runs after Metadata has been replaced
            // by BackUpData.
            UnBindEvent();
        }

        bool CanExecuteExitEditModeCommand(bool? parameter)  
        {
            return true;
        }

        private DelegateCommand showRevisionButtonsCommand;
        public DelegateCommand ShowRevisionButtonsCommand =>showRevisionButtonsCommand ?? (showRevisionButtonsCommand = new DelegateCommand(ExecuteShowRevisionButtonsCommand,CanExecuteShowRevisionButtonsCommand));

        void ExecuteShowRevisionButtonsCommand() 
        {
            // Only raises the flag; ExitEditModeCommand sets it back to false.
            ShowRevisionButton = true;
        }

        bool CanExecuteShowRevisionButtonsCommand() 
        {
            return true;
        }

        private DelegateCommand enableEditModeCommand;
        public DelegateCommand EnableEditModeCommand =>enableEditModeCommand ?? (enableEditModeCommand = new DelegateCommand(ExecuteEnableEditModeCommand,CanExecuteEnableEditModeCommand));

        void ExecuteEnableEditModeCommand() 
        {

        }

        private async void Data_CategoryChanged(object sender, Category e)
        {
            
        }

        private void Data_Changed(object sender, string e)
        {
            

        }

        private void Data_SpecificationChanged(object sender, PropertyChangedEventArgs e)
        {
            
        }

        private async void Data_StatusChanged(object sender, Status e)
        {
            
        }

        bool CanExecuteEnableEditModeCommand() 
        {
            return true;
        }

        private string backupRevision = "";
        public string BackupRevision { get { return backupRevision; } set { SetProperty(ref backupRevision, value); } }

        private string backupStatus = "";
        public string BackupStatus { get { return backupStatus; } set { SetProperty(ref backupStatus, value); } }

        /// <summary>
        /// Shown when no card is displayed; OnAssemblyViewTabBulkModeClosed writes the same string
        /// back, so both copies have to change together.
        /// </summary>
        private string message = "Select a component\r\nto view data card";
        public string Message { get { return message; } set { SetProperty(ref message, value); } }

        /// <summary>
        /// Default document type extension until another value is assigned.
        /// </summary>
        private string docType = ".SLDPRT";
        public string DocType { get { return docType; } set { SetProperty(ref docType, value); } }

        private TreeViewPopupViewModel popupViewModel;

        public TreeViewPopupViewModel Popup
        {
            get { return popupViewModel; }
            set { SetProperty(ref popupViewModel, value); }
        }
        private IMetadata backupData;
        /// <summary>
        /// Source that ExitEditModeCommand restores from when edits are discarded. It must be set,
        /// with BackupReferences and BackupSpecifications filled, before that path runs, or the
        /// restore dereferences null.
        /// </summary>
        public IMetadata BackUpData { get { return backupData; } set { SetProperty(ref backupData, value); } }

        private BitmapImage thumbNail;
        public BitmapImage ThumbNail { get { return thumbNail; } set { SetProperty(ref thumbNail, value); } }

        private bool editMode;
        public bool EditMode { get { return editMode; } set { SetProperty(ref editMode, value); } }


        /// <summary>
        /// Both services are resolved from the container on each use, like Client.
        /// </summary>
        private IRegionManager regionManager => Container.Resolve<IRegionManager>();
        private IEventAggregator eventAggregator => Container.Resolve<IEventAggregator>();
        private IComponent sourceComponent;
        public IComponent SourceComponent
        {
            get { return sourceComponent; }
            set { SetProperty(ref sourceComponent, value); }
        }

        /// <summary>
        /// Subscribes to component selection and assembly-view bulk-mode events, then ties
        /// SyncCommand's CanExecute to SourceComponent so Prism re-queries it whenever that
        /// property raises PropertyChanged.
        /// </summary>
        public CardViewModel(IUnityContainer container, TreeViewPopupViewModel pop) : base(container) 
        {  
            Popup = pop;
            eventAggregator.GetEvent<ComponentSelectedEvent>().Subscribe(OnComponentSelectedEvent);
            eventAggregator.GetEvent<ComponentDeselectedEvent>().Subscribe(OnComponentDeselectedEvent);
            eventAggregator.GetEvent<AssemblyViewTabBulkModeEntered>().Subscribe(OnAssemblyViewTabBulkModeEntered);
            eventAggregator.GetEvent<AssemblyViewTabBulkModeClosed>().Subscribe(OnAssemblyViewTabBulkModeClosed);
            SyncCommand.ObservesProperty(() => SourceComponent);
                
        }

        void OnComponentSelectedEvent(IComponent component)
        {
            // Replacing the component raises PropertyChanged, which through ObservesProperty also
            // re-evaluates SyncCommand.
            SourceComponent = component;
        }
        /// <summary>
        /// Clears the selection whichever component the event carries; the argument is not compared
        /// with SourceComponent.
        /// </summary>
        void OnComponentDeselectedEvent(IComponent c)
        {
            SourceComponent = null;
        }

        void OnAssemblyViewTabBulkModeClosed()
        {
            Message = "Select a component\r\nto view data card";
        }
        /// <summary>
        /// While bulk mode is on, the text carried by the event replaces the default prompt.
        /// </summary>
        void OnAssemblyViewTabBulkModeEntered(string obj)
        {
            Message = obj;
        }

        private void SelectSourceComponentInSOLIDWORKS()
        {

        }

        bool ReadOnly(IComponent component)
        {
            // Treats every component as editable; the argument is not consulted.
            return false;
        }
    }
}
