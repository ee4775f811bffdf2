/*
 * Holds the release modal's component grid: a full list of rows plus a visible subset. The visible
 * subset is filtered to the search manager's current configuration results and rebuilt whenever
 * those results change. Row PropertyChanged events are funnelled into ComponentCheckedChanged,
 * ComponentCategoryChanged or ComponentNextRevisionChanged for listeners such as the header
 * buttons. The grid handles its own revision event by validating the entered revision through the
 * PLM API and asking the release modal to re-evaluate CanRelease and CanSave. Select-all, range
 * selection, CheckedItems and the PDM checks act only on visible rows.
 */
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Unity;
using Prism.Commands;
using System.Threading.Tasks;
using NLog;
using System.Windows;
using Cynovia.PlmApi.Client;
using PLM_CAD.Core.Web.Models.Json.v1.ValidateRevisionResponse;


namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    public class ReleaseGridViewModel : BindableBase, IReleaseGridViewModel
    {
        public static ComponentGridItemViewModel LastCheckedItem { get; set; }

        #region Properties

        bool fullRelease;
        public bool FullRelease
        {
            get => fullRelease;
            set => SetProperty(ref fullRelease, value);
        }

        public Categories AllCategories { get; }
        public IUnityContainer Container { get; }
        public ISearchManager SearchManager { get; }
        public IApplicationSettings ApplicationSettings { get; }
        /// <summary>
        /// Resolved from the container on every access rather than stored, so each validation call
        /// uses whatever IPlmApiClient the container returns at that moment.
        /// </summary>
        public IPlmApiClient PlmApiClient => Container.Resolve<IPlmApiClient>();
        public ICompanySettings CompanySettings { get; }
        ObservableCollection<IComponentGridItemViewModel> allComponentGridItemViewModels;
        /// <summary>
        /// Master list of rows. Only rows present when the constructor runs get the PropertyChanged
        /// subscription, so rows added later raise none of this grid's relay events.
        /// </summary>
        public ObservableCollection<IComponentGridItemViewModel> AllComponentGridItemViewModels
        {
            get => allComponentGridItemViewModels;
            set => SetProperty(ref allComponentGridItemViewModels, value);
        }

        ObservableCollection<IComponentGridItemViewModel> visibleComponentGridItemViewModels;
        public ObservableCollection<IComponentGridItemViewModel> VisibleComponentGridItemViewModels
        {
            get => visibleComponentGridItemViewModels;
            set => SetProperty(ref visibleComponentGridItemViewModels, value);
        }

        DelegateCommand selectAllCommand;
        public DelegateCommand SelectAllCommand =>
            selectAllCommand ?? (selectAllCommand = new DelegateCommand(ToggleSelectAll, () => true));

        DelegateCommand selectAllFromImageCommand;
        public DelegateCommand SelectAllFromImageCommand =>
            selectAllFromImageCommand ?? (selectAllFromImageCommand = new DelegateCommand(ToggleSelectAllFromImage, () => true));

        bool isCheckedAll;
        /// <summary>
        /// Bound to the header checkbox; ToggleSelectAll copies its current value to every visible
        /// row, so it must already hold the wanted state when that command runs.
        /// </summary>
        public bool IsCheckedAll
        {
            get => isCheckedAll;
            set => SetProperty(ref isCheckedAll, value);
        }

        bool displayImage;
        /// <summary>
        /// Set only by ToggleSelectAllFromImage, to true when some but not all visible rows are
        /// checked; other check changes leave it as it was.
        /// </summary>
        public bool DisplayImage
        {
            get => displayImage;
            set => SetProperty(ref displayImage, value);
        }

        public IReleaseModalViewModel ReleaseModalViewModel { get; set; }

        #endregion

        #region Events

        public event EventHandler ComponentNextRevisionChanged;
        public event EventHandler ComponentCheckedChanged;
        public event EventHandler ComponentCategoryChanged;
        public event EventHandler ComponentPropertyChanged;

        public NLog.ILogger Logger => LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructors


        /// <summary>
        /// A null initial list becomes an empty one, and companySettings is read directly for its
        /// Categories. Row and search-result subscriptions are attached before the first filter
        /// pass, so every later results change or row edit is handled.
        /// </summary>
        public ReleaseGridViewModel(ObservableCollection<IComponentGridItemViewModel> initialComponentGridItems, 
            IUnityContainer Container, ISearchManager searchManager, 
            ICompanySettings companySettings, IApplicationSettings applicationSettings, 
            IReleaseModalViewModel releaseModalViewModel,
            bool fullRelease)
        {
            FullRelease = fullRelease;
            ApplicationSettings = applicationSettings;
            CompanySettings = companySettings;
            AllCategories = companySettings.Categories;
            this.Container = Container;
            SearchManager = searchManager;
            ReleaseModalViewModel = releaseModalViewModel;

            AllComponentGridItemViewModels = initialComponentGridItems ?? new ObservableCollection<IComponentGridItemViewModel>();
            VisibleComponentGridItemViewModels = new ObservableCollection<IComponentGridItemViewModel>(AllComponentGridItemViewModels);
            SearchManager.CurrentConfigurationSearchResultsChanged += OnCurrentConfigurationSearchResultsChanged;

            // The grid subscribes to its own event, so each NextRevision edit relayed from a row
            // reaches OnNextRevisionChanged with that row as sender.
            this.ComponentNextRevisionChanged += OnNextRevisionChanged;

            foreach (var item in AllComponentGridItemViewModels)
            {
                item.PropertyChanged += NewComponent_PropertyChanged;
            }
            FilterComponentGridItems();
        }

        /// <summary>
        /// Computed on each read from the visible rows only, so a checked row hidden by the
        /// configuration filter is left out; each read returns a new list.
        /// </summary>
        public List<IComponentGridItemViewModel> CheckedItems =>
            VisibleComponentGridItemViewModels.Where(i => i.IsChecked).ToList();

        #endregion

        #region Event Handlers

        private void OnCurrentConfigurationSearchResultsChanged(object sender, EventArgs e)
        {
            FilterComponentGridItems();
        }

        /// <summary>
        /// Sends the row's id, proposed revision and upper-cased next status to the
        /// validate-revision endpoint. On a successful response IsNextRevisionValid follows
        /// data.isValid, and the modal re-raises CanRelease and CanSave. An empty NextRevision, or
        /// a null or unsuccessful response, leaves the row's earlier validity unchanged. Any
        /// exception, including one from a null NextStatus, is logged and not rethrown.
        /// </summary>
        private async void OnNextRevisionChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (sender is IComponentGridItemViewModel comp && !string.IsNullOrEmpty(comp.NextRevision))
                {
                    ValidateRevisionInput validateRevisionInput = new()
                    {
                        _id = comp.Id,
                        revision = comp.NextRevision,
                        status = comp.NextStatus.ToUpperInvariant()
                    };

                    ValidateRevisionResponse validateResult = await PlmApiClient.ConsumeEndPointAsync<ValidateRevisionResponse>(EndPoints_e.v1ValidateRevision, null, null, validateRevisionInput);
                    
                    if (validateResult != null && validateResult?.success == true)
                    {
                        if (!validateResult.data.isValid)
                        {
                            comp.IsNextRevisionValid = false;
                            // Cleared first so reasons from an earlier failed check don't pile up
                            // with the new ones.
                            comp.RevisionInvalidReasons.Clear();
                            comp.RevisionInvalidReasons.AddRange(validateResult.data.errors);
                            this.ReleaseModalViewModel.RaisePropertyChangedExternal("CanRelease");
                            this.ReleaseModalViewModel.RaisePropertyChangedExternal("CanSave");
                            return;
                        }
                        else
                        {
                            comp.IsNextRevisionValid = true;
                            this.ReleaseModalViewModel.RaisePropertyChangedExternal("CanRelease");
                            this.ReleaseModalViewModel.RaisePropertyChangedExternal("CanSave");
                        }
                    }
                }  
            }
            catch (Exception e2)
            {
                Logger.Error("Exceptiong checking if next revision is valid. Message: " + e2.Message + " Stack Trace: " + e2.StackTrace);
            }
        }

        /// <summary>
        /// With no current configuration results every row is shown; otherwise a row is shown only
        /// if its Config is non-null and == one of the results. For example, results [A] with rows
        /// configured A, B and none leave only the A row visible. ComponentCheckedChanged is raised
        /// afterwards because the visible set, and so CheckedItems, may have changed.
        /// </summary>
        private void FilterComponentGridItems()
        {
            var currentConfigItems = SearchManager.CurrentConfigurationSearchResults;

            if (currentConfigItems == null || !currentConfigItems.Any())
            {
                VisibleComponentGridItemViewModels = new ObservableCollection<IComponentGridItemViewModel>(AllComponentGridItemViewModels);
            }
            else
            {
                var filteredItems = AllComponentGridItemViewModels.Where(c => c.Config != null && currentConfigItems.Any(d => c.Config == d));
                VisibleComponentGridItemViewModels = new ObservableCollection<IComponentGridItemViewModel>(filteredItems);
            }

            RaisePropertyChanged("VisibleComponentGridItemViewModels");
            OnComponentCheckedChanged();
        }


        /// <summary>
        /// Senders that are not rows are ignored. The checked and category events carry the grid as
        /// sender, while the revision event carries the row so the validator knows which one
        /// changed.
        /// </summary>
        private void NewComponent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IComponentGridItemViewModel c = sender as IComponentGridItemViewModel;

            if (c == null)
                return;

            if (e.PropertyName == nameof(ComponentGridItemViewModel.IsChecked))
            {
                OnComponentCheckedChanged();
            }

            if (e.PropertyName == nameof(ComponentGridItemViewModel.Category))
            {
                OnComponentCategoryChanged();
            }

            if (e.PropertyName == nameof(ComponentGridItemViewModel.NextRevision))
            {
                OnComponentNextRevisionChanged(c);
            }
        }

        #endregion

        #region EventInvocators

        public void OnComponentNextRevisionChanged(IComponentGridItemViewModel componentGridItemViewModel)
        {
            ComponentNextRevisionChanged?.Invoke(componentGridItemViewModel, System.EventArgs.Empty);
        }

        /// <summary>
        /// Raise the ComponentCheckedChanged event so that anything subscribed is notified
        /// </summary>
        public void OnComponentCheckedChanged()
        {
            ComponentCheckedChanged?.Invoke(this, System.EventArgs.Empty);
        }
        public void OnComponentCategoryChanged()
        {
            ComponentCategoryChanged?.Invoke(this, System.EventArgs.Empty);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only visible rows are touched; rows hidden by the configuration filter keep their
        /// checked state.
        /// </summary>
        private void ToggleSelectAll()
        {
            foreach (var item in VisibleComponentGridItemViewModels)
            {
                item.IsChecked = isCheckedAll;
            }
        }

        /// <summary>
        /// Anchor row of a pending shift/ctrl range and the state it was given; cleared once a
        /// range is applied or on a plain click.
        /// </summary>
        private IComponentGridItemViewModel firstCheckedItem = null;
        private bool firstCheckedState = false;
        /// <summary>
        /// With shift or ctrl held, the first click toggles a row and makes it the anchor. The next
        /// modified click on another row gives every visible row between the two, inclusive, the
        /// anchor's new state and clears the anchor. For example, anchor at index 5 toggled on,
        /// then shift-click at index 2, checks rows 2 to 5. A plain click toggles only that row and
        /// drops any anchor.
        /// </summary>
        public void HandleMultiSelect(IComponentGridItemViewModel clickedItem, bool isShiftPressed, bool isCtrlPressed)
        {
            if (isShiftPressed || isCtrlPressed)
            {
                if (firstCheckedItem == null || firstCheckedItem == clickedItem)
                {
                    firstCheckedItem = clickedItem;
                    firstCheckedState = !clickedItem.IsChecked;
                    clickedItem.IsChecked = firstCheckedState;
                }
                else
                {
                    int firstIndex = VisibleComponentGridItemViewModels.IndexOf(firstCheckedItem);
                    int secondIndex = VisibleComponentGridItemViewModels.IndexOf(clickedItem);
                    
                    // If either row was filtered out since the anchor was set, nothing changes and
                    // the anchor stays.
                    if (firstIndex == -1 || secondIndex == -1)
                        return;
                    
                    if (firstIndex > secondIndex) 
                    { 
                        var temp = secondIndex; 
                        secondIndex = firstIndex; 
                        firstIndex = temp; 
                    }
                    
                    for (int i = firstIndex; i <= secondIndex; i++)
                    {
                        VisibleComponentGridItemViewModels[i].IsChecked = firstCheckedState;
                    }
                    
                    firstCheckedItem = null; 
                }
            }
            else
            {
                firstCheckedItem = null; 
                firstCheckedState = false; 
                clickedItem.IsChecked = !clickedItem.IsChecked; 
            }
        }

        /// <summary>
        /// Flips IsCheckedAll before applying it, unlike SelectAllCommand, which applies whatever
        /// value IsCheckedAll already holds.
        /// </summary>
        private void ToggleSelectAllFromImage()
        {
            IsCheckedAll = !IsCheckedAll;
            ToggleSelectAll();

            var hasChecked = VisibleComponentGridItemViewModels.Any(x => x.IsChecked);
            var allChecked = VisibleComponentGridItemViewModels.All(x => x.IsChecked);
            DisplayImage = hasChecked && !allChecked;
        }

        /// <summary>
        /// Acts only when PdmVersion is SolidworksPdm. It adds one combined reason naming checked
        /// rows with no PdmFile, and one reason per checked row whose PdmFile state is not
        /// CheckedOut. It never sets IsEnabled to true, appends to DisabledReasons without clearing
        /// it, and reads Config.Document directly on each checked row.
        /// </summary>
        public async Task SolidworksPDMCheckIsEnabledAsync(ReleaseHeaderButtonViewModel vm)
        {
            if (CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.SolidworksPdm)
            {
                if (CheckedItems.Any(c => c.Config.Document.PdmFile == null))
                {
                    vm.IsEnabled = false; //this is redundant but just in case
                    string warning = "Please close and re-open the file. The selected item's PDM state are null: ";
                    // GetToolTipMessage appends up to five of these row names, then "..." if more
                    // remain.
                    warning = vm.GetToolTipMessage(warning, this.CheckedItems.Where(c => c.Config.Document.PdmFile == null).ToList());
                    vm.DisabledReasons.Add(warning);
                }
            }

            if (CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.SolidworksPdm)
            {
                foreach (IComponentGridItemViewModel comp in CheckedItems)
                {
                    // Rows without a PdmFile were reported above, so the null check keeps them
                    // from being reported again here.
                    if (comp.Config.Document.PdmFile != null && comp.Config.Document.PdmFile.PdmState != Models.Pdm.ComponentPdmState.CheckedOut)
                    {
                        vm.IsEnabled = false; //this is redundant but just in case
                        vm.DisabledReasons.Add("The selected item: " + comp.Name + "'s PDM state is not Checked Out.");
                    }
                }
            }
        }

        #endregion
    }
}
