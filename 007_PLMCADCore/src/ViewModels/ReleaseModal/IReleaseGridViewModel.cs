/*
 * Repeats the manage-parts grid contract for the release modal. It adds a read-only FullRelease
 * flag and drops the bool PDM check. Its async check takes a ReleaseHeaderButtonViewModel instead,
 * and its rows are the same IComponentGridItemViewModel type.
 */
using Prism.Commands;
using System.Collections.ObjectModel;
using PLM_CAD.Core.Models;
using System;
using PLM_CAD.Core.Models.Settings;
using System.Collections.Generic;
using Unity;
using PLM_CAD.Core.ViewModels.Buttons;
using System.Threading.Tasks;
using Prism.Events;
using System.Windows.Controls;
using PLM_CAD.Core.ViewModels.ManagePartsModal;


namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    public interface IReleaseGridViewModel
    {
        /// <summary>
        /// This has only a getter here, while IReleaseModalViewModel exposes FullRelease with a
        /// setter.
        /// </summary>
        bool FullRelease { get; }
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
        List<IComponentGridItemViewModel> CheckedItems { get; }
        ObservableCollection<IComponentGridItemViewModel> VisibleComponentGridItemViewModels { get; set; }
        ObservableCollection<IComponentGridItemViewModel> AllComponentGridItemViewModels { get; set; }

        //Commands
        DelegateCommand SelectAllCommand { get; }
        DelegateCommand SelectAllFromImageCommand { get; }
        void OnComponentCheckedChanged();
        void OnComponentCategoryChanged();
        Task SolidworksPDMCheckIsEnabledAsync(ReleaseHeaderButtonViewModel vm);
    }
}
