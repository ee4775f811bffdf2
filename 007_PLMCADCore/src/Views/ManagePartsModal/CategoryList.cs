/*
 * Holds a fixed, observable list of five category names, added in order when constructed.
 */
using System.Collections.ObjectModel;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    public class CategoryList : ObservableCollection<string>
    {
        public CategoryList()
        {
            Add("Battery");
            Add("MBOM");
            Add("EBOM");
            Add("NUT");
            Add("BOLT");
        }
    }
}
