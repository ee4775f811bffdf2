/*
 * Drives a modal status-update popup for the component tree and holds the status option lists that
 * the popup binds to. Opening the popup first publishes a null component selection, marks the
 * modal visible and then shows a StatusUpdatePopup modally with this instance as its DataContext.
 * Closing, whether by the command or by the window's Closed event, clears both visibility flags,
 * republishes the current SelectedComponent and closes the window if it is still active.
 * setBulkAndIndividualStatusList rebuilds the three lists from the Status enum names and resets
 * the bulk selection, which also raises BulkStatusChanged.
 */
using Cynovia.PlmApi;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Runtime.InteropServices.ComTypes;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class TreeViewStatusButtonViewModel : BindableBase
    {
        /// <summary>
        /// Resolved from the container on every read rather than cached, so Container must be set
        /// first; the constructor assigns it before reading FlatComponents.
        /// </summary>
        public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();

        private StatusUpdatePopup statusUpdatePopup;
        private IComponent selectedComponent;
        private bool statusUpdateModalVisibility;
        private bool statusUpdatePrevStatVisibility;
        private bool bulkCategoryStatus;
        private bool bulkStatusStatus;

        private DelegateCommand checkStatusCommand;
        private DelegateCommand openStatusUpdateModalCommand;
        private DelegateCommand<bool?> closeStatusUpdateModalCommand;

        public IUnityContainer Container { get; set; }

        private bool isStatusButtonEnabled = true;
        /// <summary>
        /// These lists are changed in place by setBulkAndIndividualStatusList; only assigning a
        /// whole list through its property raises PropertyChanged.
        /// </summary>
        public List<string> statusList = new List<string>();
        public List<string> bulkStatusList = new List<string>();
        /// <summary>
        /// The same literal is the first entry of BulkStatusList and StatusList and is written back
        /// by setBulkAndIndividualStatusList, so the selected bulk value always matches a list
        /// item.
        /// </summary>
        private string bulkTableStatus = "Bulk Select Status";
        public List<string> documentStatusList = new List<string>();


        public TreeViewStatusButtonViewModel(IUnityContainer container, TreeViewPopupViewModel cardPopupViewModel)
        {
            Container = container;
            CardPopupViewModel = cardPopupViewModel;
            // TreeViewSource is the repository's own FlatComponents collection, so its contents
            // are shared with every other holder of that repository.
            TreeViewSource = ComponentRepo.FlatComponents;
            TreeViewSource.CollectionChanged += (sender, args) =>
            {
            };


            // Seeds the bulk list so its only item matches the initial BulkTableStatus until
            // setBulkAndIndividualStatusList rebuilds it.
            BulkStatusList.Add("Bulk Select Status");
        }

        

        public bool IsStatusButtonEnabled
        {
            get { return isStatusButtonEnabled; }
            set
            {
                SetProperty(ref isStatusButtonEnabled, value);
            }
        }
        
        public IComponent SelectedComponent
        {
            get { return selectedComponent; }
            set { SetProperty(ref selectedComponent, value); }
        }

        
        public bool StatusUpdateModalVisibility
        {
            get { return statusUpdateModalVisibility; }
            set { SetProperty(ref statusUpdateModalVisibility, value); }
        }

        public bool StatusUpdatePrevStatVisibility
        {
            get { return statusUpdatePrevStatVisibility; }
            set { SetProperty(ref statusUpdatePrevStatVisibility, value); }
        }
        public List<string> StatusList
        {
            get { return statusList; }
            set { statusList = value; RaisePropertyChanged("StatusList"); }
        }

        public List<string> BulkStatusList
        {

            get { return bulkStatusList; }
            set { bulkStatusList = value; RaisePropertyChanged("BulkStatusList"); }
        }

        public bool BulkCategoryStatus
        {
            get { return bulkCategoryStatus; }
            set { SetProperty(ref bulkCategoryStatus, value); }
        }

        public event EventHandler<string> BulkStatusChanged;

        /// <summary>
        /// The setter raises BulkStatusChanged whether or not SetProperty saw a change, because its
        /// result is not checked; for example, setting "Bulk Select Status" while it is already
        /// selected still notifies listeners.
        /// </summary>
        public string BulkTableStatus
        {
            get { return bulkTableStatus; }
            set
            {
                SetProperty(ref bulkTableStatus, value);
                if (BulkStatusChanged != null)
                {
                    BulkStatusChanged(this, value);
                }
            }
        }

        public event EventHandler<Status> DocumentStatusChanged;
        public bool BulkStatusStatus
        {
            get { return bulkStatusStatus; }
            set { SetProperty(ref bulkStatusStatus, value); }
        }

        public List<string> DocumentStatusList
        {
            get { return documentStatusList; }
            set { documentStatusList = value; RaisePropertyChanged("DocumentStatusList"); }
        }


        /// <summary>
        /// Created on first read and cached in checkStatusCommand; its can-execute delegate always
        /// returns true.
        /// </summary>
        public DelegateCommand CheckStatusCommand => checkStatusCommand ?? (checkStatusCommand = new DelegateCommand(ExecuteCheckStatusCommand, () => true));

        private async void ExecuteCheckStatusCommand()
        {
        }

        public DelegateCommand OpenStatusUpdateModalCommand => openStatusUpdateModalCommand ?? (openStatusUpdateModalCommand = new DelegateCommand(ExecuteStatusUpdateModalCommand, () => true));

        private void OpenStatusUpdatePopup()
        {
            // A new window is built on each open, and DataContext is set to this so the popup
            // binds straight to these properties.
            statusUpdatePopup = new PLM_CAD.Core.Views.StatusUpdatePopup() { DataContext = this, ShowActivated = true, Topmost = true };
            statusUpdatePopup.Closed -= StatusUpdatePopup_Closed;
            statusUpdatePopup.Closed += StatusUpdatePopup_Closed;
            // ShowDialog blocks until the popup closes, so the Closed handler and the close logic
            // run before this method returns.
            statusUpdatePopup.ShowDialog();
        }
        /// <summary>
        /// Routes a close from the window itself through the same reset as the close command.
        /// </summary>
        private void StatusUpdatePopup_Closed(object sender, EventArgs e)
        {
            ExecuteCloseStatusUpdateModalCommand(null);
        }

        private void ExecuteStatusUpdateModalCommand()
        {

            try
            {
                // Publishing null clears the tree selection for subscribers while the modal is
                // open; the close path republishes SelectedComponent to restore it.
                EventAggregator.GetEvent<AssemblyViewTabComponentSelectedChanged>().Publish(null);
                StatusUpdateModalVisibility = true;
                OpenStatusUpdatePopup();
                
            }
            catch (Exception ex)
            {
                // On failure the popup is closed if it is still active, and the exception is
                // rethrown with the original message and the original as its inner exception.
                statusUpdateModalVisibility = false;
                if (statusUpdatePopup != null && statusUpdatePopup.IsActive)
                {
                    statusUpdatePopup.Close();
                }
                throw new Exception(ex.Message, ex);

            }
        }




        /// <summary>
        /// Can execute only while IsStatusButtonEnabled is true; the bool? parameter is not read by
        /// the handler.
        /// </summary>
        public DelegateCommand<bool?> CloseStatusUpdateModalCommand => closeStatusUpdateModalCommand ?? (closeStatusUpdateModalCommand = new DelegateCommand<bool?>(ExecuteCloseStatusUpdateModalCommand, param => IsStatusButtonEnabled)); 

        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();

        public TreeViewPopupViewModel CardPopupViewModel { get; }

        public ObservableCollection<IComponent> TreeViewSource { get; }

        /// <summary>
        /// Reached from both the close command and the window's Closed event; the non-null and
        /// IsActive check decides whether Close is called.
        /// </summary>
        private void ExecuteCloseStatusUpdateModalCommand(bool? parameter)
        {
            StatusUpdatePrevStatVisibility = false;
            StatusUpdateModalVisibility = false;
            EventAggregator.GetEvent<AssemblyViewTabComponentSelectedChanged>().Publish(SelectedComponent);
            if (statusUpdatePopup != null && statusUpdatePopup.IsActive)
            {
                statusUpdatePopup.Close();
            }
        }
        /// <summary>
        /// For example, if Status had three names, BulkStatusList and StatusList would each end
        /// with four entries (the bulk literal plus three) and DocumentStatusList with three.
        /// BulkTableStatus is then reset, which raises BulkStatusChanged, and BulkStatusStatus is
        /// set to true.
        /// </summary>
        public void setBulkAndIndividualStatusList()
        {
            StatusList.Clear();
            BulkStatusList.Clear();
            DocumentStatusList.Clear();
            BulkStatusList.Add("Bulk Select Status");
            BulkStatusList.AddRange(Enum.GetNames(typeof(Status)));
            DocumentStatusList.AddRange(Enum.GetNames(typeof(Status)));
            StatusList.Add("Bulk Select Status");
            StatusList.AddRange(Enum.GetNames(typeof(Status)));
            BulkTableStatus = "Bulk Select Status";
            BulkStatusStatus = true;
        }
        private void Bulk_StatusChanged(object sender, string e)
        {
           
        }
    }
}
