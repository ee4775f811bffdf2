/*
 * Carries one set of link search results from the search bar to its subscribers, storing the
 * sequence exactly as it was passed in.
 */
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class LinkSearchResultsChangedEventArgs : EventArgs
    {
        public LinkSearchResultsChangedEventArgs(IEnumerable<ILinkModalSearchResultViewModel> searchResults)
        {
            Results = searchResults;
        }

        public IEnumerable<ILinkModalSearchResultViewModel> Results { get; }
    }
}
