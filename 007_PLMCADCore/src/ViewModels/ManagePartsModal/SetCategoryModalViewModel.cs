/*
 * Dialog that applies one category to every checked grid row. The constructor fills Categories
 * from the MCAD list. Initialize must receive the checked rows before the update runs, and it
 * swaps the list for part or assembly categories. The update writes the selected category to each
 * row, sends an analytics event with the row count and raises RequestClose.
 */
using PLM_CAD.Core.Commands;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Unity;
using Cynovia.MixPanel.Client;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class SetCategoryModalViewModel : BindableBase
    {
        protected NLog.ILogger Logger { get; set; }
        
        public event EventHandler RequestClose;

        public ObservableCollection<Category> Categories
        {
            get => categories;
            set => SetProperty(ref categories, value);
        }

        public Category SelectedCategory
        {
            get { return selectedCategory; }
            set 
            { 
                SetProperty(ref selectedCategory, value);
                // IsCategorySelected is computed from SelectedCategory, so its change is raised
                // here to let bindings on it refresh.
                RaisePropertyChanged(nameof(IsCategorySelected));
            }
        }

        public bool IsCategorySelected => SelectedCategory != null;

        private IUnityContainer container;
        /// <summary>
        /// Both services are resolved from the container on every access rather than stored.
        /// </summary>
        private ICompanySettings companySettings => this.container.Resolve<ICompanySettings>();
        private IMixPanelClient mixPanelClient => this.container.Resolve<IMixPanelClient>();

        public SetCategoryModalViewModel(IUnityContainer container)
        {
            Logger = NLog.LogManager.GetCurrentClassLogger();
            this.container = container;
            try
            {
                if (companySettings != null)
                {
                    Categories = new ObservableCollection<Category>(companySettings.Categories.MCADList);
                }
            }
            catch (Exception ex)
            {
                // If reading the settings fails, the error is logged and Categories stays null
                // until Initialize sets it.
                Logger.Error("Exception Constructing SetCategoryModalViewModel: " + ex.Message + " \n Stack Trace: " + ex.StackTrace);
            }
        }
        private IEnumerable<IComponentGridItemViewModel> CheckedItems;
        private ICommand _updateCommand;
        private ObservableCollection<Category> categories;
        private Category selectedCategory;

        public void Initialize(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            this.CheckedItems = checkedItems;
            // One part document among the checked rows is enough to switch the whole list to part
            // categories, even when the other rows are assemblies.
            if(checkedItems.FirstOrDefault(ci=>ci.Config.Document.Type == DocumentType.Part) != null)
            {
                Categories = new ObservableCollection<Category>(companySettings.Categories.PartList);
            }
            else
            {
                Categories = new ObservableCollection<Category>(companySettings.Categories.AssemblyList);
            }
        }

        public ICommand UpdateCommand
        {
            get
            {
                // The command is created on first use and cached, so bindings always get the same
                // instance.
                return _updateCommand ?? (_updateCommand = new RelayCommand(x => this.UpdateCategoryOnModel(x)));
            }
        }

        public void UpdateCategoryOnModel(object parameter)
        {
            // Before Initialize has run, nothing is changed and RequestClose is not raised.
            if (this.CheckedItems == null)
            {
                return;
            }
            foreach (IComponentGridItemViewModel item in this.CheckedItems)
            {
                // For ComponentGridItemViewModel rows, this setter also clears each row's part
                // number unless the new code matches the row's loaded category.
                item.Category = this.SelectedCategory;
            }

            var analyticProps = new Dictionary<string, object>
            {
                { "Item Count", this.CheckedItems.Count() }
            };
            // The analytics message is not awaited, so the dialog closes without waiting for it.
            this.mixPanelClient.SendGenericMessageAsync($"Set Category", analyticProps);

            RequestClose?.Invoke(this, EventArgs.Empty);
        }
    }
}
