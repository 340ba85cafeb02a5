/*
 * List helpers: an empty check that treats null as empty, and random picks that throw on a null or
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Extensions
{
    public static class ListExt
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsEmpty<T>(this List<T> list)
        {
            return list == null || list.Count == 0;
        }
        
        public static T GetRandom<T>(this IList<T> list)
        {
            if (list == null || list.Count == 0)
            {
                throw new InvalidOperationException("Empty list");
            }

            // Unity's integer Range excludes the max, so each index from 0 to Count-1 can be
            // picked.
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        public static T GetRandom<T>(this IList<T> list, Random random)
        {
            if (list == null || list.Count == 0)
            {
                throw new InvalidOperationException("Empty list");
            }

            // System.Random.Next also excludes the upper bound.
            return list[random.Next(0, list.Count)];
        }
    }
}
