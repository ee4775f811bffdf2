/*
 * Keeps the select-all checkbox in step with the repository's CheckedComponents collection. It
 * applies select-all to components or configurations depending on whether the tree or grid view is
 * active. The active view is tracked through SwitchToTreeView and SwitchToGridView events, and the
 * tree view is the default. EventAggregator and ComponentRepo are resolved from Container on every
 * access, so the constructor sets Container before using either.
 */
using Prism.Commands;
using Prism.Events;
using PLM_CAD.Core.Events;
using PLM_CAD;
using Prism.Mvvm;
using PLM_CAD.Core.Repositories;
using Unity;
using System.Collections.Specialized;

namespace PLM_CAD.Core.ViewModels
{
    public class SelectAllCheckBoxViewModel : BindableBase
    {
        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();
        public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();
        /// <summary>
        /// Records the last value applied by a select-all for each view.
        /// </summary>
        public bool AllComponentSelected = false;
        public bool AllDocumentsSelected = false;
        public bool GridViewActive = false;
        public bool TreeViewActive = true;
        public IUnityContainer Container { get; set; }

        private bool isCheckedAll = false;
        public bool IsCheckedAll
        {
            get { return isCheckedAll; }
            set
            {
                SetProperty(ref isCheckedAll, value);
            }
        }

        private int checkedComponentsCount = 0;
        public int CheckedComponentsCount
        {
            get { return checkedComponentsCount; }
            set
            {
                
                // The guard keeps DisplayText from being re-announced when the count is set to the
                // same value.
                if (checkedComponentsCount != value)
                {
                    SetProperty(ref checkedComponentsCount, value);
                    RaisePropertyChanged(nameof(DisplayText));
                }
            }
        }

        private bool checkboxOpacity = true;
        public bool CheckboxOpacity
        {
            get { return checkboxOpacity; }
            set
            {
                SetProperty(ref checkboxOpacity, value);
            }
        }

        private bool displaySelectAll = true;
        public bool DisplaySelectAll
        {
            get { return displaySelectAll; }
            set
            {
                SetProperty(ref displaySelectAll, value);
            }
        }

        /// <summary>
        /// A positive count shows "N selected", for example 3 gives "3 selected". A count of -1
        /// shows the total number of flat components. Zero, or any other negative value, shows
        /// "Select All".
        /// </summary>
        public string DisplayText
        {
            get
            {
                if (CheckedComponentsCount > 0)
                {
                    return $"{CheckedComponentsCount} selected";
                }
                else if (CheckedComponentsCount == -1)
                {
                    return $"{ComponentRepo.FlatComponents.Count} selected";
                }
                else
                {
                    return "Select All";
                }                
            }
        }

        public SelectAllCheckBoxViewModel(IUnityContainer container)
        {
            // Subscribes to the repository's CheckedComponents collection directly, so every add
            // or remove updates the checkbox state.
            Container = container;
            EventAggregator.GetEvent<SwitchToGridView>().Subscribe(SwitchToGridViewRequested);
            EventAggregator.GetEvent<SwitchToTreeView>().Subscribe(SwitchToTreeViewRequested);
            ComponentRepo.CheckedComponents.CollectionChanged += OnCheckedComponentsChanged;
        }

        /// <summary>
        /// Takes the count from the collection and picks one of three states. When all flat
        /// components are checked (and there is at least one), IsCheckedAll becomes true. When none
        /// are checked, IsCheckedAll becomes false. In both of those cases the Select All display
        /// stays on. A partial selection, for example 2 of 5, only hides DisplaySelectAll and
        /// leaves IsCheckedAll as it was.
        /// </summary>
        private void OnCheckedComponentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CheckedComponentsCount = ComponentRepo.CheckedComponents.Count;
            if(CheckedComponentsCount == ComponentRepo.FlatComponents.Count && CheckedComponentsCount != 0)
            {
                IsCheckedAll = true;
                DisplaySelectAll = true;
            } else if(CheckedComponentsCount == 0)
            {
                IsCheckedAll = false;
                DisplaySelectAll = true;
            }
            else
            {
                DisplaySelectAll = false;
            }
        }

        public void SwitchToTreeViewRequested()
        {
            GridViewActive = false;
            TreeViewActive = true;
        }

        public void SwitchToGridViewRequested()
        {
            GridViewActive = true;
            TreeViewActive = false;
        }

        private DelegateCommand selectAllCommand;
        public DelegateCommand SelectAllCommand => selectAllCommand ?? (selectAllCommand = new DelegateCommand(ExecuteSelectAllCommand, () => true));

        private DelegateCommand selectAllFromImageCommand;
        public DelegateCommand SelectAllFromImageCommand => selectAllFromImageCommand ?? (selectAllFromImageCommand = new DelegateCommand(ExecuteSelectAllFromImageCommand, () => true));

        /// <summary>
        /// Applies the current IsCheckedAll value without toggling it. Components are used in tree
        /// view and configurations in grid view; if neither flag is set, nothing happens.
        /// </summary>
        private void ExecuteSelectAllCommand()
        {
            if (TreeViewActive)
            {
                ComponentRepo.SelectAllComponents(IsCheckedAll);
                AllComponentSelected = IsCheckedAll;
            }
            else if (GridViewActive)
            {
                ComponentRepo.SelectAllConfigurations(IsCheckedAll);
                AllDocumentsSelected = IsCheckedAll;
            }
        }

        /// <summary>
        /// Flips IsCheckedAll first and then applies the new value. If neither view is active, no
        /// toggle happens at all.
        /// </summary>
        private void ExecuteSelectAllFromImageCommand()
        {
            if (TreeViewActive)
            {
                IsCheckedAll = !IsCheckedAll;
                ComponentRepo.SelectAllComponents(IsCheckedAll);
                AllComponentSelected = IsCheckedAll;
            }
            else if (GridViewActive)
            {
                IsCheckedAll = !IsCheckedAll;
                ComponentRepo.SelectAllConfigurations(IsCheckedAll);
                AllDocumentsSelected = IsCheckedAll;
            }
        }
    }
}
