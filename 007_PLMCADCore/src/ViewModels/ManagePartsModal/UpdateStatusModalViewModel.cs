/*
 * Drives the update-status dialog for a set of checked items. It lists every Status value, limits
 * which ones can be chosen from the items' previous statuses, and writes the chosen status to each
 * linked item through the gateway. The expected order is construction with the container and
 * items, then awaiting GetLatestStatuses, which fills StatusEnabled. SelectedStatus cannot be set
 * before that, because its setter indexes StatusEnabled. UpdateStatus stops the whole run when any
 * item is not up to date; otherwise it updates items one by one, collects errors and closes the
 * dialog only when none occurred.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.MixPanel.Client;
using GraphQL;
using GraphQLCodeGen.GatewayTypes;
using GraphQLCodeGen.Types;
using Mutation = GraphQLCodeGen.GatewayTypes.Mutation;
using UpdateComponentInput = GraphQLCodeGen.GatewayTypes.UpdateComponentInput;
using Status = PLM_CAD.Core.Enum_e.Status;
using NLog;
using PLM_CAD.Core.Commands;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.EventArgModels;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Unity;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    /*XAML model for setting the status for a list of components*/
    public class UpdateStatusModalViewModel : BindableBase
    {
        /// <summary>
        /// Leaves the container, event aggregator, items and status list unset.
        /// </summary>
        public UpdateStatusModalViewModel()
        {
        }

        /// <summary>
        /// Starts true and becomes false only when GetLatestStatuses fails, so it is meaningful
        /// after that method has been awaited.
        /// </summary>
        public bool IsInitializedSuccessfully { get; set; } = true;

        protected NLog.ILogger Logger { get; set; }
        public event EventHandler RequestClose;

        #region Injected
        private IUnityContainer container { get; }
        public IEventAggregator EventAggregator { get; }
        public ICompanySettings CompanySettings { get; }
        private IMixPanelClient mixPanelClient { get { return container.Resolve<IMixPanelClient>(); } }
        #endregion

        public UpdateStatusModalViewModel(IUnityContainer container, IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            this.container = container;
            EventAggregator = container.Resolve<IEventAggregator>();
            Logger = NLog.LogManager.GetCurrentClassLogger();

            CheckedItems = checkedItems;

            try
            {
                // Lists the Status values, and this list also becomes the key set of
                // StatusEnabled. If building it fails, only a log line is written and Statuses
                // stays null.
                Statuses = new ObservableCollection<Status>((Status[])Enum.GetValues(typeof(Status)));
            }
            catch (Exception ex)
            {
                Logger.Error("Exception Constructing UpdateStatusModalViewModel: " + ex.Message + " \n Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Queries each checked item in turn by its metadata ID and keeps its previous status as a
        /// string. An API error for any item shows a message box and then throws. The shared catch
        /// then marks initialization as failed and shows a second box, leaving StatusEnabled as it
        /// was.
        /// </summary>
        public async Task GetLatestStatuses()
        {
            Dictionary<IComponentGridItemViewModel, string> latestApprovedStatuses = new Dictionary<IComponentGridItemViewModel, string>();

            try
            {
                foreach (var item in CheckedItems)
                {
                    string componentID = item.Config.Metadata.ID;

                    GraphQLResponse<GraphQLCodeGen.Types.Query> response = await item.Config.Document.GraphQlClient.GetComponentByIds(new List<string> { componentID });

                    if (response.Errors != null && response.Errors.Any())
                    {
                        string errorMessage = "Error getting component " + componentID + " from API: " + response.Errors[0].Message;
                        Logger.Error(errorMessage);
                        MessageBox.Show(errorMessage, "Get Latest Status Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        throw new Exception(errorMessage);
                    }

                    // A missing component or null previousStatus gives a nullable ToString of "",
                    // which counts as no previous status.
                    DesignStatus? latestApprovedStatus = response.Data.componentsByIds.FirstOrDefault()?.previousStatus;
                    latestApprovedStatuses[item] = latestApprovedStatus.ToString();
                }

                // The highest previous status in the enum's order; null when no item has one.
                var highestStatus = latestApprovedStatuses
                    .Select(kvp => kvp.Value)
                    .Where(s => s != string.Empty)
                    .Select(s => (Status?)s.ToCynoviaStatus())
                    .Max();

                // Only statuses strictly above the highest previous status are selectable. Equal
                // or lower ones map to false; with no previous status every one is selectable.
                StatusEnabled = Statuses.ToDictionary(s => s, s => highestStatus == null || s > highestStatus);

                // For null, the setter looks up StatusEnabled under the default Status value. Both
                // branches then store null and set IsSelectionMade to false.
                SelectedStatus = null;
            }
            catch (Exception ex)
            {
                IsInitializedSuccessfully = false;
                Logger.Error(ex, "Exception while initializing components in Update Status Method: " + ex.Message);
                MessageBox.Show("Exception During Update Status Initialization of Components.", "Get Latest Status Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /****Begin Databinding****/
        IEnumerable<IComponentGridItemViewModel> CheckedItems;

        private ObservableCollection<Status> statuses;
        public ObservableCollection<Status> Statuses
        {
            get { return statuses; }
            set { SetProperty(ref statuses, value); }
        }

        private Status? _selectedStatus;
        public Status? SelectedStatus
        {
            get { return _selectedStatus; }
            set
            {
                // An enabled, non-null value is stored and marks a selection. A disabled value
                // clears the selection instead of keeping the previous choice.
                if (StatusEnabled[value.GetValueOrDefault()])
                {
                    SetProperty(ref _selectedStatus, value);
                    IsSelectionMade = value.HasValue;
                }
                else
                {
                    SetProperty(ref _selectedStatus, null);
                    IsSelectionMade = false;
                }
            }
        }

        private bool isSelectionMade;
        public bool IsSelectionMade
        {
            get { return isSelectionMade; }
            set { SetProperty(ref isSelectionMade, value); }
        }

        private Dictionary<Status, bool> statusEnabled;
        public Dictionary<Status, bool> StatusEnabled
        {
            get { return statusEnabled; }
            set { SetProperty(ref statusEnabled, value); }
        }

        ICommand _updateCommand;
        public ICommand UpdateCommand
        {
            get
            {
                if (_updateCommand == null)
                    _updateCommand = new RelayCommand(UpdateStatus);

                return _updateCommand;
            }
        }

        /// <summary>
        /// Runs as async void from the command, so callers cannot await it. Items are processed in
        /// sequence, and an item with a null metadata ID is skipped.
        /// </summary>
        public async void UpdateStatus(object parameter)
        {
            if (CheckedItems == null || !SelectedStatus.HasValue) return;

            StringBuilder errorMessages = new StringBuilder();

            foreach (var item in CheckedItems)
            {
                try
                {
                    string componentID = item.Config.Metadata.ID;
                    string lastReleasedRevision = item.Config.Metadata.LastReleasedRevision;
                    if (componentID != null)
                    {
                        // One out-of-date item closes the dialog, publishes all checked items as
                        // out of date and ends the run. Updates already applied to earlier items
                        // are kept, and no error box or analytics message follows.
                        if (!await item.Config.Document.GraphQlClient.CheckComponentIsUpToDate(componentID, lastReleasedRevision))
                        {
                            RequestClose?.Invoke(this, EventArgs.Empty);
                            EventAggregator.GetEvent<DocumentsOutOfDate>().Publish(CheckedItems);
                            return;
                        }

                        Logger.Info("Updating Status in Cynovia for " + componentID + " to " + item.Config.Metadata.Name);
                        // Only the status field of the input is set, converted from the selected
                        // Status to the gateway's input type.
                        GraphQLResponse<Mutation> response = await item.Config.Document.GatewayClient.UpdateComponent(componentID, new UpdateComponentInput { status = SelectedStatus.Value.ToStatusInput() });

                        // An error response is collected and the item is left as is. A success
                        // updates the item's local metadata from the returned component. A
                        // response with neither errors nor an UpdateComponentOutput changes
                        // nothing.
                        if (response?.Errors != null && response.Errors.Any())
                        {
                            string errorMessage = "Error Updating Status in Cynovia for " + componentID + ": " + string.Join(", ", response.Errors.Select(e => e.Message));
                            Logger.Error(errorMessage);
                            errorMessages.AppendLine(errorMessage);
                        }
                        else if (response?.Data?.updateComponent is UpdateComponentOutput component)
                        {
                            await item.Config.Metadata.Update(component);
                        }
                    }
                }
                catch (Exception ex)
                {
                    string errorMessage = "Exception Updating Status in Cynovia for " + item.Config.Metadata.ID + ": " + ex.Message;
                    Logger.Error(ex, errorMessage);
                    errorMessages.AppendLine(errorMessage);
                }
            }

            // Any collected error shows one box and keeps the dialog open. Otherwise the analytics
            // message is awaited before the dialog closes.
            if (errorMessages.Length > 0)
                MessageBox.Show(errorMessages.ToString(), "Update Status Error", MessageBoxButton.OK, MessageBoxImage.Error);
            else
            {
                // The count enumerates CheckedItems again and includes items skipped for lacking
                // an ID.
                Dictionary<string, object> properties = new Dictionary<string, object>() { { "Item Count", CheckedItems.Count() } };

                await mixPanelClient.SendGenericMessageAsync("Update Status", properties);
                RequestClose?.Invoke(this, EventArgs.Empty); //closes dialog without error
            }
        }
        /****End Databinding****/
    }
}
