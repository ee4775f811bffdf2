/*
 * Describes the manage-parts grid: categories, the search manager and company settings, the full
 * and visible row collections, and the checked rows. It adds select-all commands and events for
 * check, category and property changes. The two public On methods match the check and category
 * events by name.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.Generic;
using Prism.Events;
using Unity;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Settings;
using System.Threading.Tasks;
using PLM_CAD.Core.ViewModels.Buttons;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public interface IManagePartsGridViewModel
    {

        //Properties
        Categories AllCategories { get; }
        IUnityContainer Container { get; }
        ISearchManager SearchManager { get; }
        ICompanySettings CompanySettings { get; }

        //Events
        event EventHandler ComponentCheckedChanged;
        event EventHandler ComponentCategoryChanged;
        event EventHandler ComponentPropertyChanged;

        bool IsCheckedAll { get; set; }
        bool DisplayImage { get; set; }
        /// <summary>
        /// This is a plain List, not an observable collection, so changes to it raise no collection
        /// notifications.
        /// </summary>
        List<IComponentGridItemViewModel> CheckedItems { get; }
        ObservableCollection<IComponentGridItemViewModel> VisibleComponentGridItemViewModels { get; set; }
        ObservableCollection<IComponentGridItemViewModel> AllComponentGridItemViewModels { get; set; }

        //Commands
        DelegateCommand SelectAllCommand { get; }
        DelegateCommand SelectAllFromImageCommand { get; }
        void OnComponentCheckedChanged();
        void OnComponentCategoryChanged();
        /// <summary>
        /// Offers a bool check and an async form; the async form takes the header button view model
        /// instead of returning a value.
        /// </summary>
        bool SolidworksPDMCheckIsEnabled();
        Task SolidworksPDMCheckIsEnabledAsync(HeaderButtonViewModel vm);
    }
}
