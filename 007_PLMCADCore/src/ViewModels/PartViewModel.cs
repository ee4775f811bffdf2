/*
 * Backs a part details view by holding the component currently selected elsewhere in the
 * application, whether a drawing is loaded, and bindable flags for edit mode, tabs, revision
 * modals and backup values. The constructor subscribes to aggregator events. The selection and
 * deselection handlers set or clear SourceComponent, which the procurement commands write into and
 * the sync command's CanExecute tests. RightCommand and LeftCommand are plain settable properties;
 * the other commands are built lazily on first read and then cached, so a binding always gets the
 * same instance. The bindable properties notify through SetProperty, which skips the notification
 * when the new value equals the old one.
 */
using Cynovia;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Extensions;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using Unity;
using Unity.Resolution;

namespace PLM_CAD.Core.ViewModels
{
    public class PartViewModel : ViewModelBase, INavigationAware
    {
        /// <summary>
        /// RightCommand and LeftCommand are never built in this class. They stay null until
        /// assigned, and assigning one raises change notification so a bound control picks up the
        /// new command.
        /// </summary>
        private DelegateCommand rightCommand;
        public DelegateCommand RightCommand
        {
            get { return rightCommand; }
            set { SetProperty(ref rightCommand, value); }
        }

        private DelegateCommand leftCommand;
        public DelegateCommand LeftCommand
        {
            get { return leftCommand; }
            set { SetProperty(ref leftCommand, value); }
        }

        private bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        private bool disableEditBtn;
        public bool DisableEditBtn
        {
            get { return disableEditBtn; }
            set { SetProperty(ref disableEditBtn, value); }
        }

        /// <summary>
        /// Starts as "Edit" so the edit button has a tooltip before anything else sets it.
        /// </summary>
        private string editBtnToolTip = "Edit";
        public string EditBtnToolTip
        {
            get { return editBtnToolTip; }
            set { SetProperty(ref editBtnToolTip, value); }
        }

        private bool isSpecificationsTabSelected;
        public bool IsSpecificationsTabSelected
        {
            get { return isSpecificationsTabSelected; }
            set { SetProperty(ref isSpecificationsTabSelected, value); }
        }

        private bool isDocumentsTabSelected;
        public bool IsDocumentsTabSelected
        {
            get { return isDocumentsTabSelected; }
            set { SetProperty(ref isDocumentsTabSelected, value); }
        }

        private bool isSourcingTabSelected;
        public bool IsSourcingTabSelected
        {
            get { return isSourcingTabSelected; }
            set { SetProperty(ref isSourcingTabSelected, value); }
        }

        /// <summary>
        /// BackUpData, BackupRevision and BackupStatus are plain bindable slots; the two strings
        /// start as empty strings rather than null.
        /// </summary>
        private IMetadata backupData;
        public IMetadata BackUpData
        {
            get { return backupData; }
            set { SetProperty(ref backupData, value); }
        }

        private string backupRevision = "";
        public string BackupRevision
        {
            get { return backupRevision; }
            set { SetProperty(ref backupRevision, value); }
        }

        private string backupStatus = "";
        public string BackupStatus
        {
            get { return backupStatus; }
            set { SetProperty(ref backupStatus, value); }
        }

        private DelegateCommand<bool?> buyCommand;
        /// <summary>
        /// The first read builds the command and stores it in buyCommand, and later reads return
        /// that cached instance. The bool? parameter is ignored by both the execute and CanExecute
        /// methods.
        /// </summary>
        public DelegateCommand<bool?> BuyCommand => buyCommand ?? (buyCommand = new DelegateCommand<bool?>(ExecuteBuyCommand, CanExecuteBuyCommand));

        void ExecuteBuyCommand(bool? parameter)
        {
            // Writes through SourceComponent and its active configuration, so it relies on a
            // component having been selected first. CanExecuteBuyCommand returns true
            // unconditionally, so whether the command can run does not depend on the selection.
            SourceComponent.ActiveConfiguration.Metadata.Procurement = "Buy";
        }

        private bool revisionModalVisibility;
        public bool RevisionModalVisibility
        {
            get => revisionModalVisibility;
            set { SetProperty(ref revisionModalVisibility, value); }
        }

        private bool revisionControlVisibility;
        public bool RevisionControlVisibility
        {
            get => revisionControlVisibility;
            set { SetProperty(ref revisionControlVisibility, value); }
        }

        bool CanExecuteBuyCommand(bool? parameter)
        {
            return true;
        }

        private bool showRevisionButton;
        public bool ShowRevisionButton
        {
            get => showRevisionButton;
            set { SetProperty(ref showRevisionButton, value); }
        }

        private string revisionValue;
        public string RevisionValue
        {
            get => revisionValue;
            set { SetProperty(ref revisionValue, value); }
        }

        private string revisionComment;
        public string RevisionComment
        {
            get => revisionComment;
            set { SetProperty(ref revisionComment, value); }
        }

        private DelegateCommand<bool?> makeCommand;
        public DelegateCommand<bool?> MakeCommand => makeCommand ?? (makeCommand = new DelegateCommand<bool?>(ExecuteMakeCommand, CanExecuteMakeCommand));

        void ExecuteMakeCommand(bool? parameter)
        {
            // Same pattern as the buy command, writing "Make" as the procurement value of the
            // selected component's active configuration.
            SourceComponent.ActiveConfiguration.Metadata.Procurement = "Make";
        }

        bool CanExecuteMakeCommand(bool? parameter)
        {
            return true;
        }

        public void BindEvent()
        {
        }

        public void UnBindEvent()
        {
        }

        DelegateCommand<bool?> notAvailableCommand;
        public DelegateCommand<bool?> NotAvailableCommand => notAvailableCommand ?? (notAvailableCommand = new DelegateCommand<bool?>(ExecuteNotAvailableCommand, CanExecuteNotAvailableCommand));

        void ExecuteNotAvailableCommand(bool? parameter)
        {
            // Same pattern again, writing "N/A" as the procurement value.
            SourceComponent.ActiveConfiguration.Metadata.Procurement = "N/A";
        }

        bool CanExecuteNotAvailableCommand(bool? parameter)
        {
            return true;
        }

        DelegateCommand<bool?> attachDocumentsCommand;
        public DelegateCommand<bool?> AttachDocumentsCommand => attachDocumentsCommand ?? (attachDocumentsCommand = new DelegateCommand<bool?>(ExecuteAttachDocumentsCommand, CanExecuteAttachDocumentsCommand));

        void ExecuteAttachDocumentsCommand(bool? parameter)
        {
        }

        bool CanExecuteAttachDocumentsCommand(bool? parameter)
        {
            return true;
        }

        DelegateCommand saveAsRevisionCommand;
        public DelegateCommand SaveAsRevisionCommand => saveAsRevisionCommand ?? (saveAsRevisionCommand = new DelegateCommand(ExecuteSaveAsRevisionCommand, CanExecuteSaveAsRevisionCommand));

        void ExecuteSaveAsRevisionCommand()
        {
        }

        bool CanExecuteSaveAsRevisionCommand()
        {
            return true;
        }

        DelegateCommand closeRevisionCommand;
        public DelegateCommand CloseRevisionCommand => closeRevisionCommand ?? (closeRevisionCommand = new DelegateCommand(ExecuteCloseRevisionModalCommand, CanExecuteCloseRevisionModalCommand));

        /// <summary>
        /// Resets the revision modal. The typed revision value and comment are cleared to empty
        /// strings so the next opening starts blank, edit mode is switched off, and only then is
        /// the modal hidden.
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

        DelegateCommand updateRevisionCommand;
        public DelegateCommand UpdateRevisionCommand => updateRevisionCommand ?? (updateRevisionCommand = new DelegateCommand(ExecuteUpdateRevisionModalCommand, CanExecuteUpdateRevisionModalCommand));

        void ExecuteUpdateRevisionModalCommand()
        {
        }

        bool CanExecuteUpdateRevisionModalCommand()
        {
            return true;
        }

        DelegateCommand cancelRevisionControlPopupCommand;
        public DelegateCommand CancelRevisionControlPopupCommand => cancelRevisionControlPopupCommand ?? (cancelRevisionControlPopupCommand = new DelegateCommand(ExecuteCancelRevisionControlPopupCommand, CanExecuteCancelRevisionControlPopupCommand));

        void ExecuteCancelRevisionControlPopupCommand()
        {
        }

        bool CanExecuteCancelRevisionControlPopupCommand()
        {
            return true;
        }

        DelegateCommand closeRevisionControlPopupCommand;
        public DelegateCommand CloseRevisionControlPopupCommand => closeRevisionControlPopupCommand ?? (closeRevisionControlPopupCommand = new DelegateCommand(ExecuteCloseRevisionControlPopupCommand, CanExecuteCloseRevisionPopupModalCommand));

        void ExecuteCloseRevisionControlPopupCommand()
        {
        }

        bool CanExecuteCloseRevisionPopupModalCommand()
        {
            return true;
        }

        DelegateCommand<bool?> exitEditModeCommand;
        public DelegateCommand<bool?> ExitEditModeCommand => exitEditModeCommand ?? (exitEditModeCommand = new DelegateCommand<bool?>(ExecuteExitEditModeCommand, CanExecuteExitEditModeCommand));


        private void Data_CategoryChanged(object sender, string e)
        {
        }

        private void Data_Changed(object sender, string e)
        {
        }

        private void Data_SpecificationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void Data_StatusChanged(object sender, Status e)
        {
        }

        void ExecuteExitEditModeCommand(bool? parameter)
        {
        }

        bool CanExecuteExitEditModeCommand(bool? parameter)
        {
            return true;
        }

        DelegateCommand syncCommand;
        public DelegateCommand SyncCommand => syncCommand ?? (syncCommand = new DelegateCommand(ExecuteSyncCommand, CanExecuteSyncCommand));

        void ExecuteSyncCommand()
        {
        }

        bool CanExecuteSyncCommand()
        {
            // This is the only CanExecute here that depends on state. Sync is allowed only while a
            // component is selected, which means between a ComponentSelectedEvent and the next
            // ComponentDeselectedEvent.
            return SourceComponent != null;
        }

        DelegateCommand showRevisionButtonsCommand;
        public DelegateCommand ShowRevisionButtonsCommand => showRevisionButtonsCommand ?? (showRevisionButtonsCommand = new DelegateCommand(ExecuteShowRevisionButtonsCommand, CanExecuteShowRevisionButtonsCommand));

        void ExecuteShowRevisionButtonsCommand()
        {
            // Only ever sets the flag to true; nothing in this class sets ShowRevisionButton back
            // to false.
            ShowRevisionButton = true;
        }

        bool CanExecuteShowRevisionButtonsCommand()
        {
            return true;
        }

        DelegateCommand enableEditModeCommand;
        public DelegateCommand EnableEditModeCommand => enableEditModeCommand ?? (enableEditModeCommand = new DelegateCommand(ExecuteEnableEditModeCommand, CanExecuteEnableEditModeCommand));

        void ExecuteEnableEditModeCommand()
        {
        }

        bool CanExecuteEnableEditModeCommand()
        {
            return true;
        }

        private BitmapImage thumbNail;
        public BitmapImage ThumbNail
        {
            get { return thumbNail; }
            set { SetProperty(ref thumbNail, value); }
        }

        /// <summary>
        /// In this class only CloseRevisionCommand changes EditMode, and it sets it to false.
        /// </summary>
        private bool editMode;
        public bool EditMode
        {
            get { return editMode; }
            set
            {
                SetProperty(ref editMode, value);
            }
        }

        /// <summary>
        /// Keeps the container on the instance after it has also been passed to the base
        /// constructor.
        /// </summary>
        public IUnityContainer Container { get; set; }
        /// <summary>
        /// Default extension string for the document type, exposed through DocType. A change made
        /// through DocType notifies the view, but a change to this field alone does not.
        /// </summary>
        private string docType = ".SLDPRT";

        private IComponent sourceComponent;
        /// <summary>
        /// Holds the component carried by the latest ComponentSelectedEvent. It is null before any
        /// selection and after any deselection.
        /// </summary>
        public IComponent SourceComponent
        {
            get { return sourceComponent; }
            set { SetProperty(ref sourceComponent, value); }
        }

        TreeViewPopupViewModel popupViewModel;
        public TreeViewPopupViewModel Popup
        {
            get { return popupViewModel; }
            set { SetProperty(ref popupViewModel, value); }
        }

        /// <summary>
        /// Mirrors the flag carried by the most recent DrawingLoadedEvent; it is false until the
        /// first one arrives.
        /// </summary>
        private bool isDrawing;
        public bool IsDrawing
        {
            get { return isDrawing; }
            set { SetProperty(ref isDrawing, value); }
        }

        public string DocType
        {
            get { return docType; }
            set { SetProperty(ref docType, value); }
        }

        public PartViewModel(IUnityContainer container) : base(container)
        {
            Container = container;
            // A single popup view model is created per PartViewModel, so its state lasts as long
            // as this instance.
            Popup = new TreeViewPopupViewModel();
            // Uses the aggregator from the base class. With Prism's default Subscribe overload the
            // handlers run on the publisher's thread and are held by weak reference, so these
            // subscriptions do not keep the view model alive on their own.
            EventAggregator.GetEvent<SwitchToPartViewRequested>().Subscribe(OnSwitchToPartViewRequested);
            EventAggregator.GetEvent<DrawingLoadedEvent>().Subscribe(OnDrawingLoaded);
            EventAggregator.GetEvent<ComponentSelectedEvent>().Subscribe(OnComponentSelected);
            EventAggregator.GetEvent<ComponentDeselectedEvent>().Subscribe(OnComponentDeselected);
        }

        private void OnComponentSelected(IComponent component)
        {
            SourceComponent = component;
        }

        private void OnComponentDeselected(IComponent c)
        {
            // Clears the selection whatever component the event carries, so a deselect event for a
            // different component still empties SourceComponent.
            SourceComponent = null;
        }

        private void OnDrawingLoaded(bool flag)
        {
            // The flag from the event is stored unchanged, so a false flag also resets IsDrawing.
            IsDrawing = flag;
        }

        private void OnSwitchToPartViewRequested(IComponent obj)
        {
        }
        void ToggleEditBtnState(IComponent component)
        {
        }
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Returning true tells Prism navigation to reuse this existing instance for every
        /// navigation request to its view instead of creating a new view model.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        bool ReadOnly(IComponent component)
        {
            // Reports every component as editable.
            return false;
        }

    }
}
