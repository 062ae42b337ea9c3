/*
 * Sorts arrays and lists in place by insertion sort, and swaps two variables by reference.
 */
using System;
using System.Collections.Generic;

public class CAlgorithm
{
    public static void InsertionSort<T>(T[] arr, CompFunc<T> fn)
    {
        for (int i = 1; i < arr.Length; ++i)
        {
            T next = arr[i];
            int j = i;
            // Shifts only while fn reports strictly greater, so equal elements keep their order;
            // e.g. [3,1] moves 3 right, then puts 1 at index 0.
            for (; j > 0 && (fn(arr[j - 1], next) > 0); --j)
                arr[j] = arr[j - 1];
            arr[j] = next;
        }
    }

    public static void InsertionSort<T>(List<T> list) where T : IComparable<T>
    {
        if (list == null) return;
        for (int i = 1; i < list.Count; ++i)
        {
            T next = list[i];
            int j = i;
            // Uses the same strict comparison as the array version, so equal items stay in order.
            while (j > 0 && (list[j - 1].CompareTo(next)) > 0)
            {
                list[j] = list[j - 1];
                --j;
            }
            list[j] = next;
        }
    }

    public static void Swap<T>(ref T lhs, ref T rhs)
    {
        var tmp = lhs;
         lhs = rhs;
         rhs = tmp;
    }
}
