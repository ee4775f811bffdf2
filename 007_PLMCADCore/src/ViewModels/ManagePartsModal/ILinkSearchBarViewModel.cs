/*
 * Exposes a single event that reports changed link search results through
 * LinkSearchResultsChangedEventArgs.
 */
using System;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public interface ILinkSearchBarViewModel
    {
        event EventHandler<LinkSearchResultsChangedEventArgs> SearchResultsChanged;
    }
}
