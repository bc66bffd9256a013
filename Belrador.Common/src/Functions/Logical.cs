/*
 * Generic range tests using Comparer<T>.Default. T must be comparable, or Compare throws at run
 * time. With this comparer, null sorts below every non-null value.
 */
using System.Collections.Generic;

namespace Belrador.Common.Functions
{
    public static class Logical
    {
        /// <summary>
        /// Both bounds count as inside: for 1 to 5, both 1 and 5 give true. If min is greater than
        /// max, the result is always false.
        /// </summary>
        public static bool IsBetweenInclusive<T>(T item, T min, T max) => ((Comparer<T>.Default.Compare(item, min) >= 0) && (Comparer<T>.Default.Compare(item, max) <= 0));
        public static bool IsBetweenExclusive<T>(T item, T min, T max) => ((Comparer<T>.Default.Compare(item, min) > 0) && (Comparer<T>.Default.Compare(item, max) < 0));

        /// <summary>
        /// Here the bounds count as outside, so for 1 to 5, item 5 makes both IsBetweenInclusive
        /// and IsOutsideInclusive true. The Exclusive pair likewise puts 5 in neither range.
        /// </summary>
        public static bool IsOutsideInclusive<T>(T item, T min, T max) => ((Comparer<T>.Default.Compare(item, min) <= 0) || (Comparer<T>.Default.Compare(item, max) >= 0));
        public static bool IsOutsideExclusive<T>(T item, T min, T max) => ((Comparer<T>.Default.Compare(item, min) < 0) || (Comparer<T>.Default.Compare(item, max) > 0));

        public static bool Invert(bool item)
        {
            if (item) return false;
            return true;
        }
    }
}
