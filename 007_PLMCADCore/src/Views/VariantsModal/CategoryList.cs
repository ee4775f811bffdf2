/*
 * Fixed list of five category names in a set order, exposed as an observable collection for
 * binding.
 */
using System;

namespace PLM_CAD.Core.Views.VariantsModal
{
    public class CategoryList : System.Collections.ObjectModel.ObservableCollection<String>
    {
        public CategoryList() : base()
        {
            Add("Battery");
            Add("MBOM");
            Add("EBOM");
            Add("NUT");
            Add("BOLT");
        }
    }
}
