/*
 * Carries the result of a component search to event handlers: the filtered components and a flag
 * that is set when the user's search input was empty.
 */
using PLM_CAD.Core.Models.Components;
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Models.EventArgModels
{
    public class SearchComponentsChangedEventArgs : EventArgs
    {

        public SearchComponentsChangedEventArgs(IEnumerable<IComponent> components, bool emptyUserInput)
        {
            FilteredComponents = components;
            ClearSearch = emptyUserInput;
        }

        public IEnumerable<IComponent> FilteredComponents { get; }

        public bool ClearSearch { get; }
    }
}
