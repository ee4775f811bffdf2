/*
 * Splits a list into consecutive chunks by position, and spreads a component dictionary
 * round-robin over at most four dictionaries.
 */
using System.Collections.Generic;
using System.Linq;
using PLM_CAD.Core.Models.Components;

namespace PLM_CAD.Core.Extensions
{
    public static class ListExtensions
    {
        /// <example>
        /// var source = new List&lt;int&gt; { 1, 2, 3, 4, 5, 6 };
        /// source.ChunkBy(3); returns {{ 1, 2, 3 }, { 4, 5, 6 }}
        /// </example>
        public static List<List<T>> ChunkBy<T>(this List<T> source, int chunkSize)
        {
            // Index / chunkSize groups by position: 7 items with size 3 give {1,2,3},{4,5,6},{7}.
            // A chunkSize of 0 throws DivideByZeroException.
            return source
                .Select((x, i) => new {Index = i, Value = x})
                .GroupBy(x => x.Index / chunkSize)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
        }

        public static List<Dictionary<string, IComponent>> ChunkBy(this Dictionary<string, IComponent> source, int chunkSize)
        {
            // Entry n goes to group n % 4, so six entries e0 to e5 give {e0,e4},{e1,e5},{e2},{e3}.
            return source
                .Select((kvp, n) => new { kvp, n = n % 4})
                .GroupBy(x => x.n, x => x.kvp)
                .Select((x) => x.ToDictionary(y => y.Key, y => y.Value))
                .ToList();
        }
    }
}
