/*
 * Backs the release modal dialog that picks a new status for the checked grid items. The
 * constructor fills Statuses with every Status value. GetLatestStatuses must run next: it queries
 * each item's previous status, finds the highest, and fills StatusEnabled so that only statuses
 * above it can be chosen. SelectedStatus accepts only enabled statuses, and UpdateStatus writes
 * the chosen status to every checked item's NextStatus before raising RequestClose. Any failure
 * while loading statuses sets IsInitializedSuccessfully to false.
 */
using Cynovia.MixPanel.Client;
using GraphQL;
using NLog;
using PLM_CAD.Core.Commands;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Unity;

namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    public class ReleaseUpdateStatusModalViewModel : BindableBase
    {
        #region Properties
        /// <summary>
        /// This starts as true, and only GetLatestStatuses sets it to false, on any exception
        /// there.
        /// </summary>
        public bool IsInitializedSuccessfully { get; set; } = true;
        public IEventAggregator EventAggregator { get; }

        private IEnumerable<IComponentGridItemViewModel> CheckedItems;

        private IUnityContainer container { get; }

        private IMixPanelClient mixPanelClient => container.Resolve<IMixPanelClient>();

        protected ILogger Logger { get; set; }

        public ICompanySettings CompanySettings { get; }

        public event EventHandler RequestClose;

        private ObservableCollection<Status> statuses;
        public ObservableCollection<Status> Statuses
        {
            get
            {
                return statuses;
            }
            set
            {
                SetProperty(ref statuses, value);
            }
        }

        private Status? _selectedStatus;
        public Status? SelectedStatus
        {
            get => _selectedStatus;
            set
            {
                // StatusEnabled must already be built before this runs. A null value is looked up
                // as the enum's default value; if that status is enabled, null is stored and
                // IsSelectionMade becomes false.
                if (StatusEnabled[value.GetValueOrDefault()])
                {
                    SetProperty(ref _selectedStatus, value);
                    IsSelectionMade = value.HasValue;
                }
                else
                {
                    // A disabled status is refused by clearing the selection, not by keeping the
                    // earlier choice.
                    SetProperty(ref _selectedStatus, null);
                    IsSelectionMade = false;
                }
            }
        }

        private bool isSelectionMade;
        public bool IsSelectionMade
        {
            get => isSelectionMade;
            set
            {
                SetProperty(ref isSelectionMade, value);
            }
        }

        private Dictionary<Status, bool> statusEnabled;

        public Dictionary<Status, bool> StatusEnabled
        {
            get => statusEnabled;
            set
            {
                SetProperty(ref statusEnabled, value);
            }
        }

        private ICommand _updateCommand;
        public ICommand UpdateCommand
        {
            get
            {
                // The command is created once on first read and reused afterwards.
                if (_updateCommand == null)
                    _updateCommand = new RelayCommand(UpdateStatus);

                return _updateCommand;
            }
        }

        #endregion Properties

        #region Constructor

        public ReleaseUpdateStatusModalViewModel()
        {

        }

        /// <summary>
        /// The container supplies the event aggregator here and the telemetry client on demand.
        /// </summary>
        public ReleaseUpdateStatusModalViewModel(IUnityContainer container, IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            this.container = container;
            EventAggregator = container.Resolve<IEventAggregator>();
            Logger = LogManager.GetCurrentClassLogger();
            CheckedItems = checkedItems;
        try
        {
            // Enum.GetValues returns the values sorted by their underlying value, so Statuses
            // lists them in ascending order.
            Statuses = new ObservableCollection<Status>((Status[])Enum.GetValues(typeof(Status)));
        }
        catch (Exception ex)
        {
            Logger.Error($"Exception Constructing UpdateStatusModalViewModel: {ex.Message} \n Stack Trace: {ex.StackTrace}");
        }
    }

    #endregion Constructor

    #region Methods

    /// <summary>
    /// Gets the latest approved statuses from the cynovia database,
    /// finds the highest one amongst checked items,
    /// and then disables the lower statuses
    /// </summary>
    /// <returns></returns>
    public async Task GetLatestStatuses()
        {
            // Results are keyed by grid item, so an item that appears twice keeps only its last
            // looked-up status.
            Dictionary<IComponentGridItemViewModel, string> latestApprovedStatuses = new Dictionary<IComponentGridItemViewModel, string>();
            try
            {
                foreach (var item in CheckedItems)
                {
                    string componentID = item.Config.Metadata.ID;


                    // One request is made per item, through that item's own document client, with
                    // its metadata ID as the single id.
                    GraphQLResponse<GraphQLCodeGen.Types.Query> foundComps = await item.Config.Document.GraphQlClient.GetComponentByIds(new List<string>() { componentID });
                    // The first API error stops the loop. It is logged and shown, then thrown into
                    // the catch below, which shows a second box and marks initialization as
                    // failed.
                    if (foundComps.Errors != null && foundComps.Errors.Any())
                    {
                        var message = $"Error getting component {componentID} from API: {foundComps.Errors[0].Message}";
                        Logger.Error(message);
                        MessageBox.Show(message, "Get Latest Status Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        throw new Exception(message);
                    }

                    // Only one id was requested, so the first returned component is used. A
                    // missing component or status gives null.
                    GraphQLCodeGen.Types.DesignStatus? previousStatus = foundComps.Data.componentsByIds.FirstOrDefault()?.previousStatus;
                    // ToString of a null nullable enum yields an empty string, which the filter
                    // below drops.
                    latestApprovedStatuses[item] = previousStatus.ToString();
                }

                //Get the highest status value from the dictionary, in the enum's order; null when
                //no item has a previous status
                var highestStatus = latestApprovedStatuses
                    .Select(kvp => kvp.Value)
                    .Where(s => s != string.Empty)
                    .Select(s => (Status?)s.ToCynoviaStatus())
                    .Max();

                //Checks the comparison if the status extension passed
                StatusEnabled = Statuses.ToDictionary(aStatus => aStatus, aStatus => highestStatus == null || aStatus > highestStatus);
                // Max over the nullable statuses is null when no item had a previous status, and
                // then every status is enabled. Otherwise only statuses strictly above the highest
                // are enabled; for example, if the third Status value is the highest, the first
                // three are disabled. The selection is cleared only after StatusEnabled is built,
                // because the setter looks the value up there.
                SelectedStatus = null;

            }
            catch (Exception ex)
            {
                IsInitializedSuccessfully = false;
                Logger.Error(ex, $"Exception while initializing components in Update Status Method: {ex.Message}");
                MessageBox.Show("Exception During Update Status Initialization of Components.", "Get Latest Status Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        public void UpdateStatus(object parameter)
        {
            // Without items or a chosen status, this returns early and the dialog stays open.
            if (CheckedItems == null || !SelectedStatus.HasValue)
                return;


            foreach (var item in CheckedItems)
            {
                try
                {
                    // Each item has its own try block, so one failure is logged and the remaining
                    // items are still updated.
                    item.NextStatus = SelectedStatus.GetDescription();

                }
                catch (Exception ex)
                {
                    var message = $"Exception Updating Status on release modal for {item.Config.Metadata.ID}: {ex.Message}"; 
                    Logger.Error(ex,message);
                }
            }

            // RequestClose is raised after the loop, whether or not individual items failed.
            RequestClose?.Invoke(this, EventArgs.Empty);

        }
        #endregion Methods
    }

}
