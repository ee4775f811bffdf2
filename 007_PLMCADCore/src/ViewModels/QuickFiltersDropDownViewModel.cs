/*
 * Supplies a fixed observable list of three filter option strings and keeps the chosen one in
 * SelectedFilter.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace PLM_CAD.Core.ViewModels
{
    public class QuickFiltersDropDownViewModel : BindableBase
    {
        public ObservableCollection<string> Filters = new ObservableCollection<string>()
        {
            "Option 1", "Option 2", "Option 3"
        };

        public string SelectedFilter { get; set; }
    }
}
