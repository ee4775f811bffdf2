/*
 * Holds the component rows of the manage-parts grid. AllComponentGridItemViewModels keeps every
 * row passed in. VisibleComponentGridItemViewModels is rebuilt from it each time the search
 * manager reports new current-configuration results. Each row's PropertyChanged is relayed as one
 * of three coarse events (checked, category, anything else), so owners need not subscribe to every
 * row. Rows can be checked one at a time, by shift/ctrl range selection anchored on a remembered
 * first row, or all at once through select-all commands. The PDM checks read CheckedItems, which
 * counts visible rows only, to decide whether a header button may be enabled under SolidWorks PDM.
 */
using PLM_CAD.Core.Commands;
using PLM_CAD.Core.Models;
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
using Unity;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class ManagePartsGridViewModel : BindableBase, IManagePartsGridViewModel
    {
        public Categories AllCategories { get; }
        public IUnityContainer Container { get; }
        public ISearchManager SearchManager { get; }
        public IApplicationSettings ApplicationSettings { get; }
        public ICompanySettings CompanySettings { get; }
        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();


        /// <summary>
        /// Static, so one value is shared by every instance of this grid.
        /// </summary>
        public static ComponentGridItemViewModel LastCheckedItem { get; set; }

        /// <summary>
        /// Anchor row for range selection. It is null when no range is in progress.
        /// </summary>
        private IComponentGridItemViewModel firstCheckedItem;
        /// <summary>
        /// Checked state that the pending range will receive, taken from the anchor click.
        /// </summary>
        private bool firstCheckedState;
        private DelegateCommand selectAllCommand;
        private DelegateCommand selectAllFromImageCommand;

        private ObservableCollection<IComponentGridItemViewModel> allComponentGridItemViewModels;
        public ObservableCollection<IComponentGridItemViewModel> AllComponentGridItemViewModels
        {
            get => allComponentGridItemViewModels;
            set => SetProperty(ref allComponentGridItemViewModels, value);
        }

        private ObservableCollection<IComponentGridItemViewModel> visibleComponentGridItemViewModels;
        public ObservableCollection<IComponentGridItemViewModel> VisibleComponentGridItemViewModels
        {
            get => visibleComponentGridItemViewModels;
            set => SetProperty(ref visibleComponentGridItemViewModels, value);
        }

        private bool isCheckedAll;
        public bool IsCheckedAll
        {
            get => isCheckedAll;
            set => SetProperty(ref isCheckedAll, value);
        }

        private bool displayImage;
        public bool DisplayImage
        {
            get => displayImage;
            set => SetProperty(ref displayImage, value);
        }

        private bool isTwoVariableCpnActive = false;
        public bool IsTwoVariableCpnActive
        {
            get => isTwoVariableCpnActive;
            set => SetProperty(ref isTwoVariableCpnActive, value);
        }

        public event EventHandler ComponentPropertyChanged;
        public event EventHandler ComponentCheckedChanged;
        public event EventHandler ComponentCategoryChanged;

        /// <summary>
        /// A null initial collection becomes an empty one. The visible list starts as a copy of all
        /// rows, so every row shows until search results arrive.
        /// </summary>
        public ManagePartsGridViewModel(
            ObservableCollection<IComponentGridItemViewModel> initialComponentGridItems,
            IUnityContainer container,
            ISearchManager searchManager,
            ICompanySettings companySettings,
            IApplicationSettings applicationSettings)
        {
            ApplicationSettings = applicationSettings;
            CompanySettings = companySettings;
            AllCategories = companySettings.Categories;

            Container = container;
            SearchManager = searchManager;

            IsTwoVariableCpnActive = companySettings.TwoVariableCPNActive;
            AllComponentGridItemViewModels = initialComponentGridItems ?? new ObservableCollection<IComponentGridItemViewModel>();
            VisibleComponentGridItemViewModels = new ObservableCollection<IComponentGridItemViewModel>(AllComponentGridItemViewModels);
            SearchManager.CurrentConfigurationSearchResultsChanged += OnCurrentConfigurationSearchResultsChanged;
            // Re-raises the all-rows notification whenever the category-enabled event is
            // published.
            EventAggregator.GetEvent<Events.VariantModalRefreshCategoryEnabled>().Subscribe(RefreshCategoryEnabled);

            // Subscribe to PropertyChanged for each new ComponentGridItemViewModel
            foreach (var item in AllComponentGridItemViewModels)
            {
                // Rows are subscribed only here, for the rows present at construction.
                item.PropertyChanged += NewComponent_PropertyChanged;
            }
        }

        /// <summary>
        /// A new list is built on every read from visible rows only, so checked rows hidden by the
        /// filter are left out.
        /// </summary>
        public List<IComponentGridItemViewModel> CheckedItems => VisibleComponentGridItemViewModels
            .Where(i => i.IsChecked)
            .ToList();

        private void RefreshCategoryEnabled()
        {
            // Raises a change for the same collection instance, so bindings on it re-read their
            // rows.
            RaisePropertyChanged(nameof(AllComponentGridItemViewModels));
        }

        private void OnCurrentConfigurationSearchResultsChanged(object sender, EventArgs e)
        {
            FilterComponentGridItems();
        }

        private void FilterComponentGridItems()
        {
            // Determine the current document for comparison
            var currentDocumentItems = SearchManager.CurrentConfigurationSearchResults;

            // No current results hides every row. It does not fall back to showing all of them.
            if (currentDocumentItems == null || !currentDocumentItems.Any())
            {
                VisibleComponentGridItemViewModels = new ObservableCollection<IComponentGridItemViewModel>();
            }
            else
            {
                // Keeps rows whose Config matches, by ==, any configuration in the current
                // results. Rows with a null Config are never visible.
                var filteredItems = AllComponentGridItemViewModels.Where(c =>
                    c.Config != null && currentDocumentItems.Any(d => c.Config == d));

                VisibleComponentGridItemViewModels = new ObservableCollection<IComponentGridItemViewModel>(filteredItems);
            }

            RaisePropertyChanged(nameof(VisibleComponentGridItemViewModels));
        }

        #region Handlers
        /// <summary>
        /// IsChecked maps to the checked event and Category to the category event. Every other
        /// property name, including a null or empty one, maps to the generic event.
        /// </summary>
        private void NewComponent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IComponentGridItemViewModel.IsChecked))
            {
                OnComponentCheckedChanged();
            }
            else if (e.PropertyName == nameof(IComponentGridItemViewModel.Category))
            {
                OnComponentCategoryChanged();
            }
            else
            {
                OnComponentPropertyChanged();
            }
        }

        public void OnComponentPropertyChanged()
        {
            ComponentPropertyChanged?.Invoke(this, EventArgs.Empty);
        }

        public void OnComponentCheckedChanged()
        {
            ComponentCheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        public void OnComponentCategoryChanged()
        {
            ComponentCategoryChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Multi Select - Removing and Adding

        /// <summary>
        /// Example: with no anchor, shift-clicking unchecked row 2 checks it and makes it the
        /// anchor with state true. Ctrl-clicking row 5 then sets rows 2 through 5 to true and
        /// clears the anchor. Clicking the anchor again toggles it and re-anchors. A plain click
        /// clears the anchor and toggles only that row.
        /// </summary>
        public void HandleMultiSelect(IComponentGridItemViewModel clickedItem, bool isShiftPressed, bool isCtrlPressed)
        {
            if (isShiftPressed || isCtrlPressed)
            {
                // If no item is set, or if the clicked item is the first clicked item (Reset), set the first item
                if (firstCheckedItem == null || firstCheckedItem == clickedItem)
                {
                    firstCheckedItem = clickedItem;
                    // The range gets the inverse of the anchor's state from before the click, not
                    // each row's own state.
                    firstCheckedState = !clickedItem.IsChecked; // Determine new state based on the first item's current state
                    clickedItem.IsChecked = firstCheckedState;
                }
                else
                {
                    // Multi-select items between the first checked item and the clicked item
                    int startIndex = VisibleComponentGridItemViewModels.IndexOf(firstCheckedItem);
                    int endIndex = VisibleComponentGridItemViewModels.IndexOf(clickedItem);
                    // Indices come from the visible list. If either row is hidden, nothing changes
                    // and the anchor is kept.
                    if (startIndex == -1 || endIndex == -1) return; // Indicates a bug

                    // Ensure startIndex and endIndex are in correct order
                    if (startIndex > endIndex)
                    {
                        int temp = endIndex;
                        endIndex = startIndex;
                        startIndex = temp;
                    }

                    // The loop is inclusive at both ends, so both the anchor and the clicked row
                    // receive the state.
                    for (int i = startIndex; i <= endIndex; i++)
                    {
                        VisibleComponentGridItemViewModels[i].IsChecked = firstCheckedState;
                    }

                    // Reset the first selected item state
                    firstCheckedItem = null;
                }
            }
            else
            {
                // Normal checkbox behavior
                firstCheckedItem = null;
                firstCheckedState = false;
                clickedItem.IsChecked = !clickedItem.IsChecked;
            }
        }

        #endregion

        #region Select All

        public DelegateCommand SelectAllCommand
        {
            // Created on first read and then cached, so bindings keep one command instance.
            get => selectAllCommand ?? (
                        selectAllCommand = new DelegateCommand(ToggleSelectAll, () => true));
        }

        public DelegateCommand SelectAllFromImageCommand
        {
            get => selectAllFromImageCommand ?? (
                selectAllFromImageCommand = new DelegateCommand(ToggleSelectAllFromImage, () => true));
        }

        /// <summary>
        /// Writes the current IsCheckedAll value to every visible row without flipping it. Hidden
        /// rows keep their state.
        /// </summary>
        private void ToggleSelectAll()
        {
            foreach (var item in VisibleComponentGridItemViewModels)
            {
                item.IsChecked = isCheckedAll;
            }
        }

        private void ToggleSelectAllFromImage()
        {
            // The flag is flipped before it is applied, so each click from the image alternates
            // between checking and unchecking all visible rows.
            IsCheckedAll = !IsCheckedAll;
            ToggleSelectAll();

            // DisplayImage ends true only when some but not all visible rows are checked. It ends
            // false when none are checked, all are checked, or the list is empty.
            if (VisibleComponentGridItemViewModels.Any(x => x.IsChecked))
            {
                if (!VisibleComponentGridItemViewModels.All(x => x.IsChecked))
                {
                    DisplayImage = true;
                    return;
                }
            }

            DisplayImage = false;
        }
        #endregion
        /// <summary>
        /// Applies only under SolidWorks PDM, where it returns false if any checked row lacks a PDM
        /// file or any is not checked out. The PDM-file test comes first so the loop can read
        /// PdmState safely. Other PDM versions, or no checked rows, give true.
        /// </summary>
        public bool SolidworksPDMCheckIsEnabled()
        {
            if (CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.SolidworksPdm)
                if (CheckedItems.Any(c => c.Config.Document.PdmFile == null))
                    return false;
            if (CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.SolidworksPdm)
            {
                foreach (var checkedItem in CheckedItems)
                {
                    if (checkedItem.Config.Document.PdmFile.PdmState != Models.Pdm.ComponentPdmState.CheckedOut)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only ever disables vm and records reasons; it never sets IsEnabled back to true, so the
        /// caller must reset it beforehand. Unlike the method above, it does not stop at the first
        /// failure, so every offending row is reported.
        /// </summary>
        public async Task SolidworksPDMCheckIsEnabledAsync(ViewModels.Buttons.HeaderButtonViewModel vm)
        {
            if (CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.SolidworksPdm)
            { 
                if (CheckedItems.Any(c => c.Config.Document.PdmFile == null))
                {
                    vm.IsEnabled = false;
                    string messageStart = "Please close and re-open the file. The selected item's PDM state are null: ";
                    // Rows without a PDM file are handed to the tooltip builder in one batch.
                    vm.GetToolTipMessage(messageStart, CheckedItems.Where(c => c.Config.Document.PdmFile == null).ToList());
                }
            }
            if (CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.SolidworksPdm)
            {
                foreach (var checkedItem in CheckedItems)
                {
                    // Rows without a PDM file were already reported above, so they are skipped
                    // here.
                    if (checkedItem.Config.Document.PdmFile != null
                        && checkedItem.Config.Document.PdmFile.PdmState != Models.Pdm.ComponentPdmState.CheckedOut)
                    {
                        vm.IsEnabled = false;
                        vm.DisabledReasons.Add("The selected item: " + checkedItem.Name + "'s PDM state is not Checked Out.");
                    }
                }
            }
        }
    }
}
