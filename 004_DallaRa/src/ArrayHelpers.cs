using System;

namespace DallaRa
{
    /// <summary>Array helpers that Matrimony and the programs call. Written from the callers.</summary>
    public static class ArrayHelpers
    {
        /// <summary>Calls Action with each item and its index, in order.</summary>
        public static void ForEachWithIndex<T>(this T[] Items, Action<T, int> Action)
        {
            for (int i = 0; i < Items.Length; i++)
                Action(Items[i], i);
        }
    }
}
