using System;
using System.Collections.Generic;
using System.Threading;

namespace Jalvimex.Net
{
    /// <summary>
    /// Small helpers: binary search with a comparer of two types, polling and waiting.
    /// </summary>
    public static class Other
    {
        /// <summary>
        /// Compares an item of a list with a value: above 0 when the item lies after the value,
        /// below 0 when it lies before it, 0 when it matches.
        /// </summary>
        public delegate int IComparable<T1, T2>(T1 item, T2 value);

        /// <summary>
        /// Binary search of a list sorted by the comparer. Returns the index of a matching item,
        /// or the bitwise complement of the index where the value would be inserted (negative).
        /// </summary>
        public static int BinSearch<T1, T2>(IList<T1> list, T2 value, IComparable<T1, T2> comparer)
        {
            int low = 0;
            int high = list.Count - 1;
            while (low <= high)
            {
                int mid = low + (high - low) / 2;
                int order = comparer(list[mid], value);
                if (order == 0)
                    return mid;
                if (order < 0)
                    low = mid + 1;
                else
                    high = mid - 1;
            }
            return ~low;
        }

        /// <summary>
        /// Runs func every interval milliseconds until it returns true or timeout milliseconds
        /// have passed. Returns the last result of func.
        /// </summary>
        public static bool RepeatRun(int interval, int timeout, Func<bool> func)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!func())
            {
                if (DateTime.Now >= end)
                    return false;
                Sleep(interval);
            }
            return true;
        }

        /// <summary>
        /// Waits the given milliseconds.
        /// </summary>
        public static void Sleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }
}
