/*
 * Removes the selected row from the popup manager's table and updates the popup's step-one
 * completion. The removed component is first unchecked and unselected, then its disabled flag is
 * cleared and its previous category is restored when allowed. Step1Complete is recomputed from the
 * remaining items.
 */
using System.Linq;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using Prism.Commands;
using Prism.Mvvm;

namespace PLM_CAD.Core.ViewModels
{
    public class PullPartPopupTableViewModel : BindableBase
    {
        public PullPartPopupTableViewModel(IPopupManager popupManager)
        {
            this.PopupManager = popupManager;
        }

        public IPopupManager PopupManager { get; set; }

        DelegateCommand removeTableItemCommand;
        public DelegateCommand RemoveTableItemCommand =>
            removeTableItemCommand ?? (removeTableItemCommand = new DelegateCommand(ExecuteRemoveTableItemCommand, CanExecuteRemoveTableItemCommand));

        /// <summary>
        /// With no selected row nothing is removed or reset, but Step1Complete is still recomputed
        /// from the current table.
        /// </summary>
        void ExecuteRemoveTableItemCommand()
        {
            var selRow = this.PopupManager.SelectedRow;
            if (selRow != null)
            {
                UnselectTableItem(selRow);
                this.PopupManager.TableItems.Remove(selRow);
                // Assigns the collection back to its own property so the TableItems setter runs
                // again after the removal.
                this.PopupManager.TableItems = this.PopupManager.TableItems;
            }
            if (selRow != null)
            {
                // The reset runs after the row has left the table, so it only affects the detached
                // component's metadata.
                resetTableItemData(selRow);
            }
            // Runs on every execution, so completion reflects the table after any removal.
            this.PopupManager.Step1Complete = this.DoAllTableItemsHaveCategory(this.PopupManager.TableItems);
        }

        /// <summary>
        /// Clears all three selection flags so the removed component no longer shows as checked or
        /// selected elsewhere.
        /// </summary>
        private IComponent UnselectTableItem(IComponent cmp)
        {
            cmp.IsTableItemChecked = false;
            cmp.AssemblyRowData.IsSelected = false;
            cmp.IsTableItemSelected = false;
            return cmp;
        }

        // Step 1 is incomplete if any of the table items are missing a category
        private bool DoAllTableItemsHaveCategory(System.Collections.ObjectModel.ObservableCollection<IComponent> items)
        {
            // An empty table counts as complete, since zero items lack a category.
            return items.Where(v => v.ActiveConfiguration.Metadata.PreviousCategory == null).Count() == 0;
        }

        private IComponent resetTableItemData(IComponent cmp)
        {
            cmp.ActiveConfiguration.Metadata.IsDisabledRow = false;
            // The previous category is copied back only while the modal is still open and one was
            // recorded. Otherwise the current category is left as it is.
            if (!this.PopupManager.ModalFinished && cmp.ActiveConfiguration.Metadata.PreviousCategory != null)
            {
                cmp.ActiveConfiguration.Metadata.Category = cmp.ActiveConfiguration.Metadata.PreviousCategory;
            }
            return cmp;
        }

        bool CanExecuteRemoveTableItemCommand()
        {
            return true;
        }
    }
}
