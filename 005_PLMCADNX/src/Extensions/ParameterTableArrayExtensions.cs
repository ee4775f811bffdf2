using NXOpen;
using System.Linq;

namespace PLM_CAD_NX.Extensions
{
    /// <summary>
    /// Picks which parameter table to treat as active out of a part's tables.
    /// </summary>
    public static class ParameterTableArrayExtensions
    {
        #region Active Config
        /// <summary>
        /// This methid cannot determine which parameter table is the active parameter table like the name suggests 
        /// so this method will always return the first table in the list for now.
        /// </summary>
        /// <param name="tables"></param>
        /// <returns></returns>
        public static ParameterTable GetActiveParameterTable(this ParameterTable[] tables)
        {
            // An empty array gives null, so callers that dereference the result straight away
            // throw.
            if (tables.Length == 0)
            {
                return null;
            }
            else if (tables.Length == 1)
            {
                return tables.FirstOrDefault();
            }
            return tables.First();
        }
        #endregion
    }
}
