/*
 * Raises a list's capacity ahead of adding newCount more items, at least doubling it when it must
 * grow.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListExtension
{
    public static void GrowIfMust<T>(this List<T> list, int newCount)
    {
        var minCount = list.Count + newCount;
        if (minCount > list.Capacity)
        {
            // E.g. count 3, capacity 3, newCount 5: max(max(6, 4), 8) sets capacity 8.
            list.Capacity = Mathf.Max(Mathf.Max(list.Capacity * 2, 4), minCount);
        }
    }
}
