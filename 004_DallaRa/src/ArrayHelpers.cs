using System;
using System.Collections.Generic;

namespace DallaRa
{
    /// <summary>Array helpers that Matrimony, ResearchFormula and the programs call. Written from the callers.</summary>
    public static class ArrayHelpers
    {
        /// <summary>Calls Action with each item and its index, in order.</summary>
        public static void ForEachWithIndex<T>(this T[] Items, Action<T, int> Action)
        {
            for (int i = 0; i < Items.Length; i++)
                Action(Items[i], i);
        }

        /// <summary>The indexes of every item equal to Value, in order (ResearchFormula's lookups).</summary>
        public static int[] FindAllIndexof<T>(this IEnumerable<T> Items, T Value)
        {
            List<int> found = new List<int>();
            int i = 0;
            foreach (T item in Items)
            {
                if (EqualityComparer<T>.Default.Equals(item, Value))
                    found.Add(i);
                i++;
            }
            return found.ToArray();
        }
    }
}
