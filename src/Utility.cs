/*
 * Static helpers: one maps a child's local position up a transform chain, and the others sort long
 * lists or arrays in place with quicksort.
 */
using UnityEngine;
using System.Collections.Generic;

// Utility class provides several tool functions
public class Utility {

    #region Unity Functions

    // Calculate the right position of the child object on its parent object's coordination
    public static Vector3 CalcRelationPostion(Transform parent, Transform child) {
        if (parent == child)
            return Vector3.zero;

        // Walks from the child up through each ancestor, scaling the running position by that
        // ancestor's localScale and adding its localPosition, with the parent itself as the last
        // step; rotation is not applied. E.g. child localPosition (1,0,0) directly under a parent
        // with scale 2 and localPosition (5,0,0) gives (7,0,0). If parent is not an ancestor, the
        // walk stops at the root.
        Vector3 t_calcPos = child.localPosition;
        Transform t_t = child;
        while (t_t != parent) {
            t_t = t_t.parent;
            if (t_t == null)
                break;
           
            t_calcPos = Vector3.Scale(t_t.localScale, t_calcPos) + t_t.localPosition;
        }

        return t_calcPos;
    }

    #endregion

    #region Universal Functions

    // Sort the list with quick sort algorithm
    public static void QuickSort(List<long> list, int low, int high) 
    {
        // Sorts the inclusive range low..high ascending; a range of zero or one element ends the
        // recursion.
        if (high <= low)
        {
            return;
        }

        int part = Partition(list, low, high);
        QuickSort(list, low, part - 1);
        QuickSort(list, part + 1, high);
    }

    /// <summary>
    /// Takes list[low] as the pivot. left skips values up to the pivot and right skips larger
    /// values, swapping out-of-place pairs until the two meet. The pivot then goes into the meeting
    /// slot or the one before it, and that index is returned. E.g. [3,1,4,2] swaps 4 and 2 to give
    /// [3,1,2,4], the scans meet at index 3 where 4 &gt; 3, and the pivot lands at index 2, giving
    /// [2,1,3,4] and returning 2.
    /// </summary>
    public static int Partition(List<long> list, int low, int high)
    {
        int left = low;
        int right = high;
        long temp = 0;
        long partitionElement = list[left];
        while (left < right)
        {
            while (left < right && list[left] <= partitionElement)
            {
                left++;
            }
            while (left < right && list[right] > partitionElement)
            {
                right--;
            }
            if (left < right)
            {
                temp = list[left];
                list[left] = list[right];
                list[right] = temp;
            }
        }
        temp = partitionElement;
        if (temp < list[right])
        {
            list[low] = list[right - 1];
            list[right - 1] = temp;
            return right - 1;
        }
        else
        {
            list[low] = list[right];
            list[right] = temp;
            return right;
        }
    }

    /// <summary>
    /// Same algorithm as the List overload, applied to an array.
    /// </summary>
    public static void QuickSort(long[] array, int low, int high)
    {
        if (high <= low)
        {
            return;
        }

        int part = Partition(array, low, high);
        QuickSort(array, low, part - 1);
        QuickSort(array, part + 1, high);
    }

    public static int Partition(long[] array, int low, int high)
    {
        int left = low;
        int right = high;
        long temp = 0;
        long partitionElement = array[left];
        while (left < right)
        {
            while (left < right && array[left] <= partitionElement)
            {
                left++;
            }
            while (left < right && array[right] > partitionElement)
            {
                right--;
            }
            if (left < right)
            {
                temp = array[left];
                array[left] = array[right];
                array[right] = temp;
            }
        }
        temp = partitionElement;
        if (temp < array[right])
        {
            array[low] = array[right - 1];
            array[right - 1] = temp;
            return right - 1;
        }
        else
        {
            array[low] = array[right];
            array[right] = temp;
            return right;
        }
    }

    #endregion
}
