/*
 * Wraps one Component from a link search as a selectable row that exposes its name and CPN display
 * value. Selection from the UI can only turn a row on. Turning a row off goes through
 * SetProgrammaticSelection, which the grid uses to keep a single row selected.
 */
using GraphQLCodeGen.Types;
using Prism.Mvvm;
using System;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class LinkModalSearchResultViewModel : BindableBase, ILinkModalSearchResultViewModel
    {
        private bool isSelected;
        private bool _isProgrammaticChange = false;
        private string name;
        private string cpn;

        /// <summary>
        /// component.cpn must be non-null, because its displayValue is read here.
        /// </summary>
        public LinkModalSearchResultViewModel(Component component)
        {
            Component = component;
            Name = component.name;
            Cpn = component.cpn.displayValue;
        }

        public Component Component { get; }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                // User input may only change the value from false to true; for example, clicking
                // an already selected row to clear it leaves it selected. Programmatic changes
                // pass any value.
                if (_isProgrammaticChange || (!isSelected && value))
                {
                    SetProperty(ref isSelected, value);
                    OnIsSelectedChanged();
                }
            }
        }

        public event Action<ILinkModalSearchResultViewModel> IsSelectedChanged;

        private void OnIsSelectedChanged()
        {
            // Only a change to selected raises the event, so programmatic deselection stays
            // silent. A programmatic true on a row that is already selected still raises it.
            if (isSelected)
            {
                IsSelectedChanged?.Invoke(this);
            }
        }

        public void SetProgrammaticSelection(bool value)
        {
            // The flag is set only around this one assignment, so the setter's guard lets the
            // value through, and it is reset right after.
            _isProgrammaticChange = true;
            IsSelected = value;
            _isProgrammaticChange = false;
        }

        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public string Cpn
        {
            get => cpn;
            set => SetProperty(ref cpn, value);
        }
    }
}
