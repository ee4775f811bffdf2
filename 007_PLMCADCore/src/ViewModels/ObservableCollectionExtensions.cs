using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PLM_CAD.Core.ViewModels
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Adds the items in order, one change notice each.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
