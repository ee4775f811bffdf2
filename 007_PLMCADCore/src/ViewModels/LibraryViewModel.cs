/*
 * Backs the component library table. It holds the rows shown, the selected row, search and busy
 * state, and the column settings. It also offers a command that resets each grid column to a fixed
 * width. Prism keeps this one instance as the navigation target, and every navigation to it clears
 * the selection. Unity sets the container property after construction, and the event aggregator
 * and GraphQL client are fetched from that container each time they are read.
 */
using Prism.Commands;
using Prism.Events;
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using IComponent = PLM_CAD.Core.Models.Components.IComponent;
using Prism.Regions;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class LibraryViewModel : ViewModelBase, INavigationAware
    {
        #region Resolved Interfaces
        /// <summary>
        /// Unity fills this through property injection once construction ends, so the two resolving
        /// properties below work only after that.
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }

        /// <summary>
        /// These are resolved from the container on every read, not cached, so a later registration
        /// is picked up.
        /// </summary>
        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();
        public ICynoviaGraphQlClient Client => Container.Resolve<ICynoviaGraphQlClient>();

        #endregion-End Resolved Interfaces

        private DataGridLength dataGridLength;
        private IComponent selectedComponent;
        private TableSettingsViewModel tableSettings;
        private int count;
        private string searchQuery;
        private bool isBusy;

        private DelegateCommand<DataGrid> autoFitColumnsCommand;
        /// <summary>
        /// The command is created once on first access. Its can-execute check always returns true,
        /// so it is never disabled.
        /// </summary>
        public DelegateCommand<DataGrid> AutoFitColumnsCommand =>
            autoFitColumnsCommand ?? (autoFitColumnsCommand = new DelegateCommand<DataGrid>(ExecuteAutoFitColumnsCommand, CanExecuteAutoFitColumnsCommand));

        /// <summary>
        /// Each column's width is set to 0 and then to a fixed 50 pixels, so every column ends at
        /// 50 pixels whatever its earlier width. The grid is then laid out again so the new widths
        /// apply at once.
        /// </summary>
        private void ExecuteAutoFitColumnsCommand(DataGrid parameter)
        {
            // The type pattern also rejects null, so a command run without a grid parameter does
            // nothing.
            if (parameter is DataGrid grid)
            {
                var columns = grid.Columns;
                if (columns != null)
                {
                    foreach (var col in columns)
                    {
                        col.Width = 0;
                        col.Width = new DataGridLength(50, DataGridLengthUnitType.Pixel);
                    }
                }

                // ensure the Grid is rendered before auto-sizing
                grid.UpdateLayout();
            }
        }

        private bool CanExecuteAutoFitColumnsCommand(DataGrid parameter)
        {
            return true;
        }

        private DelegateCommand<object> sortCommand;
        public DelegateCommand<object> SortCommand =>
            sortCommand ?? (sortCommand = new DelegateCommand<object>(ExecuteSortCommand));

        private void ExecuteSortCommand(object parameter)
        {
        }

        private DelegateCommand refreshCommand;
        public DelegateCommand RefreshCommand =>
            refreshCommand ?? (refreshCommand = new DelegateCommand(ExecuteRefreshCommand, CanExecuteRefreshCommand));

        private async void ExecuteRefreshCommand()
        {
        }

        private bool CanExecuteRefreshCommand()
        {
            return true;
        }

        #region Public Property
        /// <summary>
        /// A width value that the view can bind to. Nothing in this class sets it.
        /// </summary>
        public DataGridLength AutoFitWidth
        {
            get => dataGridLength;
            set { SetProperty(ref dataGridLength, value); }
        }

        /// <summary>
        /// Set to null in OnNavigatedTo, so no row stays selected when the view is shown again.
        /// </summary>
        public IComponent SelectedComponent 
        { 
            get => selectedComponent;
            set { SetProperty(ref selectedComponent, value); }
        }

        /// <summary>
        /// Created in the constructor, so it is never null unless it is replaced later.
        /// </summary>
        public TableSettingsViewModel TableSettingsViewModel
        {
            get => tableSettings;
            set { SetProperty(ref tableSettings, value); }
        }

        public int Count
        {
            get => count;
            set { SetProperty(ref count, value); }
        }

        /// <summary>
        ///  Displays text to let to user know a query returned no results
        /// </summary>
        private bool hasZeroRows = true;
        /// <summary>
        /// Starts true, so the no-results text shows until something sets it to false.
        /// </summary>
        public bool HasZeroRows
        {
            get => hasZeroRows;
            set { SetProperty(ref hasZeroRows, value); }
        }

        /// <summary>
        ///  Property for when a search is executed by the user.
        /// </summary>
        public string SearchQuery
        {
            get => searchQuery;
            set { SetProperty(ref searchQuery, value); }
        }

        /// <summary>
        /// Determines whether the component row is visible or not
        /// </summary>
        private bool visible = true;
        /// <summary>
        /// Starts true, so rows are visible by default.
        /// </summary>
        public bool Visible
        {
            get => visible;
            set { SetProperty(ref visible, value); }
        }

        /// <summary>
        /// Determines whether Components are being searched for
        /// </summary>
        public bool IsBusy
        {
            get => isBusy;
            set { SetProperty(ref isBusy, value); }
        }

        /// <summary>
        /// Components that will be shown in the library view
        /// </summary>
        private ObservableCollection<IComponent> components = new ObservableCollection<IComponent>();

        /// <summary>
        /// Starts as an empty collection. Replacing the whole collection through the setter raises
        /// a change notification, which adding items does not do for this property.
        /// </summary>
        public ObservableCollection<IComponent> Components
        {
            get => components;
            set => SetProperty(ref components, value);
        }
        #endregion

        /// <summary>
        /// Builds the column settings and subscribes to this object's own property changes. Both
        /// happen before any property is set from outside.
        /// </summary>
        public LibraryViewModel(IUnityContainer container) : base(container)
        {
            TableSettingsViewModel = new TableSettingsViewModel();
            PropertyChanged += LibraryViewModel_PropertyChanged;
        }

        private void LibraryViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #region Prism Nav Functions
        /// <summary>
        /// Runs on every navigation to this view and clears the previous selection.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            SelectedComponent = null;
        }

        /// <summary>
        /// Returning true makes Prism reuse this existing instance for every navigation request
        /// instead of creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion
    }
}
