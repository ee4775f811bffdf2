/*
 * Event arguments that carry one selected or deselected flag.
 */
using System;

namespace PLM_CAD.Core.Models.Components
{
    public class SelectedEventArgs : EventArgs
    {
        public SelectedEventArgs(bool selected)
        {
            Selected = selected;
        }

        public bool Selected
        {
            get; set;
        }
    }
}
