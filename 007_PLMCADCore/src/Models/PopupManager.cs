/*
 * Holds the bindable state of a popup that shows a table of components: step and completion flags,
 * edit mode, the cancel button state and a check-all toggle. Properties raise change notifications
 * through SetProperty, and Reset returns everything to its starting values.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PLM_CAD.Core.Models
{
    public class PopupManager : BindableBase, IPopupManager
    {
        private Components.IComponent selectedRow;
        private bool allTableItemsChecked;
        private bool showTableIcons;
        private bool step1Complete;
        private bool modalFinished;

        /// <summary>
        /// Public field behind TableItems, so assigning it directly bypasses the change
        /// notification.
        /// </summary>
        public ObservableCollection<Components.IComponent> tableItems = new ObservableCollection<Components.IComponent>();
        private bool editMode = true;
        private bool enableCancelButton = true;

        public PopupManager()
        {
        }

        public ObservableCollection<Components.IComponent> TableItems
        {
            get { return tableItems; }
            set { SetProperty(ref tableItems, value); }
        }


        /// <summary>
        /// Setting this raises no change notification, unlike the other properties.
        /// </summary>
        public Components.IComponent SelectedRow
        {
            get { return selectedRow; }
            set { selectedRow = value; }
        }


        public bool AllTableItemsChecked
        {
            get { return this.allTableItemsChecked; }
            // SetProperty notifies only on a change, but the toggle below runs on every set and
            // pushes the value to each current table item.
            set
            {
                this.SetProperty(ref this.allTableItemsChecked, value);
                ToggleAllCheckBoxes(this, value);
            }
        }

        void ToggleAllCheckBoxes(object sender, bool val)
        {
            foreach (var item in TableItems)
            {
                item.IsTableItemChecked = val;
            }
        }

        public bool EditMode
        {
            get => editMode;
            set => SetProperty(ref editMode, value);
        }

        public bool ShowTableIcons
        {
            get => showTableIcons;
            set => SetProperty(ref showTableIcons, value);
        }

        public bool Step1Complete
        {
            get => step1Complete;
            set => SetProperty(ref step1Complete, value);
        }

        public bool ModalFinished
        {
            get => modalFinished;
            set => SetProperty(ref modalFinished, value);
        }

        public bool EnableCancelButton
        {
            get => enableCancelButton;
            set => SetProperty(ref enableCancelButton, value);
        }


        public void Reset()
        {
            EnableCancelButton = true;
            ModalFinished = false;
            Step1Complete = false;
            ShowTableIcons = false;
            EditMode = true;
            // Runs before TableItems is replaced, so it unchecks the items of the old collection.
            // The new collection starts empty.
            AllTableItemsChecked = false;
            SelectedRow = null;
            TableItems = new ObservableCollection<Components.IComponent>();
        }

        /// <summary>
        /// Holds no resources to release, so this does nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
