/*
 * Carries the configurations left after a search filter to event handlers, exposing the sequence
 * it is given.
 */
using PLM_CAD.Core.Models.Components;
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Models.EventArgModels
{
    public class SearchConfigurationsChangedEventArgs : EventArgs
    {
        public SearchConfigurationsChangedEventArgs(IEnumerable<IConfiguration> documents)
        {
            FilteredConfigurations = documents;
        }

        public IEnumerable<IConfiguration> FilteredConfigurations { get; }
    }
}
