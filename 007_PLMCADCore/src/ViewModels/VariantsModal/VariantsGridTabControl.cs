/*
 * Builds per-document tabs for the variants modal. Each VariantsGridTabControlItem wraps one
 * document and its grid rows, and creates a title data context, a ManagePartsGridViewModel over
 * the same row collection, and a header whose buttons act on that grid. VariantsGridTabControl
 * only holds the sequence of tabs. Each tab subscribes to VariantModalCategoryChanged when built
 * and, when the event's configuration belongs to its document, copies the category onto every row,
 * so all configurations of one document share a category.
 */
using Prism.Events;
using PLM_CAD.Core.Models;
using System.Collections.ObjectModel;
using System.Linq;
using System;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.Generic;
using Unity;
using Prism.Mvvm;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;

namespace PLM_CAD.Core.ViewModels.VariantsModal
{
    public class VariantsGridTabControlItemDataContext : BindableBase
    {
        public IDocument Document { get; set; }

        public string Title { get; set; }

        public bool IsActive { get; set; } 

        public VariantsGridTabControlItemDataContext(IDocument document)
        {
            this.Document = document;
            this.Title = Document.FileNameWithoutExtension;
        }
    }

    public class VariantsGridTabControlItem : BindableBase
    {
        public IDocument Document { get; set; }

        public ObservableCollection<IComponentGridItemViewModel> ComponentGridItemViewModels { get; set; }

        public IUnityContainer Container { get; set; }

        /// <summary>
        /// Resolved from Container on every read; the constructor assigns Container before it
        /// subscribes through this property.
        /// </summary>
        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();

        public VariantsGridTabControlItemDataContext DataContext { get; set; }

        public ManagePartsGridViewModel GridViewModel {  get; set; }

        public VariantsHeaderViewModel VariantsHeaderViewModel { get; set; }

        public ManagePartsSearchBarViewModel ManagePartsSearchBarViewModel { get; set; }

        public VariantsGridTabControlItem( IDocument document, ObservableCollection<IComponentGridItemViewModel> items, IUnityContainer container, ISearchManager searchManager, ICompanySettings companySettings, IApplicationSettings applicationSettings)
        {
            this.Document = document;
            this.Container = container;
            // The grid view model receives this same collection instance, so category changes made
            // in HandleCategoryChanged reach the grid's rows.
            ComponentGridItemViewModels = items;

            DataContext = new VariantsGridTabControlItemDataContext(document);
            GridViewModel = new ManagePartsGridViewModel(items, container, searchManager, companySettings, applicationSettings);
            VariantsHeaderViewModel = new VariantsHeaderViewModel(container, GridViewModel);
            ManagePartsSearchBarViewModel = null;

            // Every tab subscribes separately, so each tab receives every category change and
            // filters it by its own document.
            EventAggregator.GetEvent<Events.VariantModalCategoryChanged>().Subscribe(HandleCategoryChanged);
        }

        public void HandleCategoryChanged(Events.VariantsModalCategoryChangedArgs args)
        {
            // For example, an event for a configuration of document B leaves tab A's rows
            // untouched, while tab B sets all of its rows to the new category.
            if (Document.Configurations.Contains(args.Configuration))
            {
                foreach (IComponentGridItemViewModel item in this.ComponentGridItemViewModels)
                {
                    item.Category = args.Category;
                }
            }
        }
    }

    public class VariantsGridTabControl : BindableBase
    {
        public IEnumerable<VariantsGridTabControlItem> ComponentGridItemViewModels { get; set; }

        public VariantsGridTabControl(IEnumerable<VariantsGridTabControlItem> items)
        {
            this.ComponentGridItemViewModels = items;
        }
    }
}
