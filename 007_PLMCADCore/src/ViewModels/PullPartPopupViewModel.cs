/*
 * Drives the pull-part-number popup. It loads the selected components into the popup manager's
 * table and lets the user assign categories row by row or in bulk. It then requests a part number
 * for each row that has none. The constructor resets the popup manager, fills the table, hooks
 * each row's category-change event and subscribes PullPartNumbers to the aggregator event that
 * PublishPullPartNumbersCommand raises. Category edits recompute Step1Complete, and pulling marks
 * the modal finished before any request is awaited. Closing unsubscribes, restores earlier
 * categories if the pull never started, and notifies OnRequestClose.
 */
using Cynovia;
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Enums;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Unity;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.PartAction;

namespace PLM_CAD.Core.ViewModels
{
    public class PullPartPopupViewModel : BindableBase
    {
        #region constructor

        public PullPartPopupViewModel(IUnityContainer container)
        {
            Container = container;

            PopupManager.Reset();

            List<IComponent> refreshed = new List<IComponent>();

            // The table is replaced only when a base component exists. Otherwise TableItems keeps
            // whatever the popup manager holds after Reset.
            if (ComponentRepo.BaseComponent != null) {
                refreshed.AddRange(new List<IComponent>(ComponentRepo.BaseComponent.GetAllSelectedComponentsUnique()
                    .ToList()));

                // The Select is lazy, but the ObservableCollection constructor enumerates it
                // exactly once. At that moment each row gets one subscription to its
                // category-change event and has its PreviousCategory cleared.
                PopupManager.TableItems = new ObservableCollection<IComponent>(refreshed.Select(c => {
                        c.ActiveConfiguration.Metadata.TableCategoryChanged += TableItem_CategoryChanged;
                        c.ActiveConfiguration.Metadata.PreviousCategory = null;
                        return c;
                        }));
            }

            // Subscribed here and removed again in the close command, so only an open popup reacts
            // to the published event.
            EventAggregator.GetEvent<PullPartNumbers>().Subscribe(PullPartNumbers);

            // Fills the category lists the popup binds to; done before the bulk handler is attached,
            // so the initial bulk selection is not applied to any row.
            LoadCategories();
            BulkCategoryChanged += Bulk_CategoryChanged;
        }

        #endregion constructor

        public event EventHandler OnRequestClose;
        public event EventHandler CategoryLoad;

        private void TableItem_CategoryChanged(object sender, Category e)
        {
            // Checks every row, not just the one that changed. For example, three rows with one
            // category code still empty give a count of 1, so Step1Complete is false. Filling that
            // code in gives a count of 0 and sets Step1Complete to true.
            if (PopupManager.TableItems.Where(v => v.ActiveConfiguration.Metadata.Category.Code == string.Empty).Count() == 0)
            {
                PopupManager.Step1Complete = true;
                return;
            }

            PopupManager.Step1Complete = false;
        }

        public IUnityContainer Container { get; set; }

        /// <summary>
        /// Resolved from the container on every read instead of being stored. PopupManager,
        /// CompanySettings, EventAggregator and the other service properties below follow the same
        /// pattern.
        /// </summary>
        public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();

        #region properties

        public void LoadCategories()
        {
            List<Category> tableCategoriesList = CompanySettings.Categories.MCADList;
            BulkTableCategory = CompanySettings.Categories.DropDownSelectionItem;
            CategoriesList = tableCategoriesList;

            // Set after both the selected bulk category and the list have been assigned, so the
            // bulk control is switched on only once its items exist.
            BulkCategoryStatus = true;
        }

        #region DelegateCommand PublishPullPartNumbersCommand

        private DelegateCommand publishPullPartNumbersCommand;

        public DelegateCommand PublishPullPartNumbersCommand =>
        
            publishPullPartNumbersCommand ?? (publishPullPartNumbersCommand = new DelegateCommand(PublishPullPartNumbersEvent, () => IsPullPartEnabled));

        public void PublishPullPartNumbersEvent()
        {
            // Goes through the aggregator rather than calling PullPartNumbers directly, so the
            // work runs only while the constructor's subscription is in place.
            EventAggregator.GetEvent<PullPartNumbers>().Publish();
        }

        public async void PullPartNumbers()
        {
            // Set before the first await. If the popup is closed while the loop is still running,
            // the close command takes the finished path and does not restore previous categories.
            PopupManager.ModalFinished = true;
            // Each row without a part number gets one in the category chosen for it in the table.
            foreach (var item in PopupManager.TableItems.Where(c => string.IsNullOrEmpty(c.ActiveConfiguration.Metadata.Cpn)).ToList())
            {
                // The rows come from a list built before the first request, so a row that gains a
                // part number mid-loop is still processed. Requests run one after another because
                // each is awaited before the next starts, and each uses the category currently set
                // on that row.
                await Container.Resolve<IPartActionManager>().PullPartNumber(item.ActiveConfiguration, item.ActiveConfiguration.Metadata.Category);
            }
        }

        #endregion DelegateCommand PublishPullPartNumbersCommand

        GenericStatusMessagePopup genericStatusMessagePopup;

        void OpenGenericStatusMessagePopup(WindowIconState icon, string title, string message)
        {
            // The dialog is topmost and activated, and ShowDialog blocks the caller until the user
            // closes it.
            genericStatusMessagePopup = new GenericStatusMessagePopup
            {
                DataContext = new GenericStatusMessagePopupViewModel(icon, title, message),
                ShowActivated = true,
                Topmost = true,
            };

            genericStatusMessagePopup.ShowDialog();
        }

        #endregion properties

        #region BulkCategoryStatus

        private bool bulkCategoryStatus;
        public bool BulkCategoryStatus
        {
            get { return bulkCategoryStatus; }
            set { SetProperty(ref bulkCategoryStatus, value); }
        }

        #endregion BulkCategoryStatus

        #region SyncedCount

        private int syncedCount;
        public int SyncedCount
        {
            get { return syncedCount; }
            set { SetProperty(ref syncedCount, value); }
        }

        #endregion SyncedCount

        #region PopupManager

        public IPopupManager PopupManager => Container.Resolve<IPopupManager>();

        #endregion PopupManager

        #region CynoviaGraphQLClient
        public ICynoviaGraphQlClient CynoviaGraphQlClient => Container.Resolve<ICynoviaGraphQlClient>();
        #endregion CynoviaGraphQLClient

        #region ComponentManager

        public IComponentManager ComponentManager => Container.Resolve<IComponentManager>();

        #endregion ComponentManager

        #region CompanySettings

        public ICompanySettings CompanySettings => Container.Resolve<ICompanySettings>();

        #endregion CompanySettings

        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();

        #region CategoriesList

        private List<Category> categoriesList = new List<Category>();
        public List<Category> CategoriesList
        {
            get { return categoriesList; }
            set { SetProperty(ref categoriesList, value); }
        }

        #endregion CategoriesList

        #region BulkTableCategory

        public event EventHandler<Category> BulkCategoryChanged;

        private Category bulkTableCategory;
        public Category BulkTableCategory
        {
            get { return bulkTableCategory; }
            set {
                SetProperty(ref bulkTableCategory, value);
                // Raised on every assignment, even when SetProperty found the value unchanged.
                // Picking the same bulk category again therefore reapplies it to rows that have
                // been checked since.
                BulkCategoryChanged?.Invoke(this, value);
            }
        }

        void Bulk_CategoryChanged(object sender, Category e)
        {
            processOnBulkCategoryChange(sender, e);
        }

        async void processOnBulkCategoryChange(object sender, Category e)
        {
            // Only checked rows are considered. The filter is lazy and is evaluated when the
            // foreach below runs.
            var newTableItems = PopupManager.TableItems.Where(v => v.IsTableItemChecked);
            // For example, with checked rows A (assembly) and P (part), a category whose Type is
            // "MECHANICAL" updates and unchecks P only, and A stays checked for a later assembly
            // category. Category types other than these two change nothing.
            switch (e.Type)
            {
                case "ASSEMBLY":
                    newTableItems = newTableItems.Where(v => v.Document.Type == DocumentType.Assembly);
                    foreach (IComponent item in newTableItems)
                    {
                        item.ActiveConfiguration.Metadata.Category = e;
                        item.IsTableItemChecked = false;
                    }
                        break;
                case "MECHANICAL":
                    newTableItems = newTableItems.Where(v => v.Document.Type == DocumentType.Part);
                    foreach (IComponent item in newTableItems)
                    {
                        item.ActiveConfiguration.Metadata.Category = e;
                        item.IsTableItemChecked = false;
                    }
                    break;
            }
        }

        #endregion BulkTableCategory

        #region IsPullPartEnabled

        /// <summary>
        /// Starts true, so the publish and close commands are both available when the popup opens.
        /// </summary>
        private bool isPullPartEnabled = true;
        public bool IsPullPartEnabled
        {
            get { return isPullPartEnabled; }
            set { SetProperty(ref isPullPartEnabled, value); }
        }

        #endregion IsPullPartEnabled

        #region PullPartModalVisibility

        private bool pullPartModalVisibility;
        public bool PullPartModalVisibility
        {
            get { return pullPartModalVisibility; }
            set { SetProperty(ref pullPartModalVisibility, value); }
        }

        #endregion PullPartModalVisibility

        #region ClosePullPartModalCommand

        private DelegateCommand closePullPartModalCommand;

        public DelegateCommand ClosePullPartModalCommand =>
            closePullPartModalCommand ?? (closePullPartModalCommand = new DelegateCommand(ExecuteClosePullPartModalCommand, () => IsPullPartEnabled));



        //for close event
        private void PullPartPopup_Closed(object sender, EventArgs e)
        {
            // Closing the window runs the same teardown as the close command.
            ExecuteClosePullPartModalCommand();
        }

        void ExecuteClosePullPartModalCommand()
        {
            PullPartModalVisibility = false;

            // Unsubscribing here means a later publish of the event no longer reaches this popup.
            EventAggregator.GetEvent<PullPartNumbers>().Unsubscribe(PullPartNumbers);

            // If the pull never started and rows exist, the table is rebuilt with each row's
            // category restored from PreviousCategory. Rows whose PreviousCategory is still null
            // keep their current category.
            if (!PopupManager.ModalFinished && PopupManager.TableItems.Count > 0)
            {
                PopupManager.TableItems = new ObservableCollection<IComponent>(PopupManager.TableItems.Select(c =>
                {
                    if (c.ActiveConfiguration.Metadata.PreviousCategory != null) { 
                        c.ActiveConfiguration.Metadata.Category = c.ActiveConfiguration.Metadata.PreviousCategory; }
                    return c;
                }));
            }

            else if (PopupManager.ModalFinished)
            {
                var components = ComponentRepo.BaseComponent.GetAllSelectedChildren();

                foreach (var item in PopupManager.TableItems)
                {
                    // Instances are matched by metadata name, so distinct selected children that
                    // share a name fall into the same group.
                    var instances = components.Where(v => v.ActiveConfiguration.Metadata.Name == item.ActiveConfiguration.Metadata.Name);
                    if (instances.Count() > 1)
                    {
                        foreach (var instance in instances)
                        {
                        }
                    }
                }
            }

            // Raised on both paths and after the table has been updated.
            OnRequestClose(this, new EventArgs());
        }

        #endregion ClosePullPartModalCommand
    }
}
