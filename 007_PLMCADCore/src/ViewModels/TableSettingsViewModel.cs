/*
 * Holds the show/hide flags for six library table columns. A tri-state toggle command can set all
 * six flags at once, and AreAllColumnsSelected reports whether every flag matches a given state.
 */
using Prism.Commands;
using Prism.Mvvm;

namespace PLM_CAD.Core.ViewModels
{
    public class TableSettingsViewModel : BindableBase
    {
        private DelegateCommand<bool?> toggleVisibilityCommand;
        /// <summary>
        /// The command is created once on first access. Its can-execute check always returns true.
        /// </summary>
        public DelegateCommand<bool?> ToggleVisibilityCommand =>
            toggleVisibilityCommand ?? (toggleVisibilityCommand = new DelegateCommand<bool?>(ExecuteToggleVisibilitycommand, CanExecuteToggleVisibilitycommand));

        /// <summary>
        /// A null parameter, as sent by a checkbox in its indeterminate state, leaves all six flags
        /// unchanged. This method does not change the Toggle property.
        /// </summary>
        private void ExecuteToggleVisibilitycommand(bool? parameter)
        {
            if (parameter != null)
            {
                bool selectionState = (bool)parameter;
                Revision = selectionState;
                Status = selectionState;
                Created = selectionState;
                Category = selectionState;
                Description = selectionState;
                EID = selectionState;
            }            
        }

        private bool CanExecuteToggleVisibilitycommand(bool? parameter)
        {
            return true;
        }

        /// <summary>
        /// Holds the toggle checkbox's own state, which starts as false. Only a binding sets it;
        /// the column flags do not.
        /// </summary>
        private bool? toggleVisiblity = false;
        public bool? Toggle
        {
            get { return toggleVisiblity; }
            set { SetProperty(ref toggleVisiblity, value); }
        }

        private bool revision;
        public bool Revision
        {
            get { return revision; }
            set { SetProperty(ref revision, value); }
        }

        private bool created;
        public bool Created
        {
            get { return created; }
            set { SetProperty(ref created, value); }
        }

        private bool category;
        public bool Category
        {
            get { return category; }
            set { SetProperty(ref category, value); }
        }

        private bool status;
        public bool Status
        {
            get { return status; }
            set { SetProperty(ref status, value); }
        }

        private bool eid;
        public bool EID
        {
            get { return eid; }
            set { SetProperty(ref eid, value); }
        }

        private bool description;
        public bool Description
        {
            get { return description; }
            set { SetProperty(ref description, value); }
        }

        public TableSettingsViewModel()
        {
            this.PropertyChanged += TableSettingsViewModel_PropertyChanged;
        }

        private void TableSettingsViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Returns false at the first flag that differs from the given state. For example, if all
        /// flags are true except EID, AreAllColumnsSelected(true) returns false. With all six flags
        /// at their starting value of false, AreAllColumnsSelected(false) returns true.
        /// </summary>
        public bool AreAllColumnsSelected(bool selectionState)
        {
            if (Description != selectionState) { return false; }

            if (Revision != selectionState) { return false; }

            if (Created != selectionState) { return false; }

            if (Status != selectionState) { return false; }

            if (EID != selectionState) { return false; }

            if (Category != selectionState) { return false; }

            return true;
        }
    }
}
