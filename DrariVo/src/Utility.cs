using System;
using System.Collections.Generic;

namespace DrariVo
{
    internal static class Utility
    {
        /// <summary>Calls action with each item and its index, in order.</summary>
        internal static void ForEach<T>(IEnumerable<T> items, Action<T, int> action)
        {
            int index = 0;
            foreach (T item in items)
                action(item, index++);
        }
    }
}
