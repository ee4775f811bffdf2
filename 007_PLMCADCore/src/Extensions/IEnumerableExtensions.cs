/*
 * Adds a ForEach extension that runs an action on each element of a sequence in order; a null
 * sequence or action throws before any element is read.
 */
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Extensions
{
    public static class IEnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
