/*
 * Extension-method forms of the Logical range tests, plus a tolerance check built on Range.
 */
using Belrador.Common.Functions;
using Belrador.Common.Functions.Mathematics;

namespace Belrador.Common.Extensions.Logical
{
    public static class LogicalExtensions
    {
        public static bool IsBetweenInclusive<T>(this T item, T min, T max) => Functions.Logical.IsBetweenInclusive(item, min, max);
        public static bool IsBetweenExclusive<T>(this T item, T min, T max) => Functions.Logical.IsBetweenExclusive(item, min, max);

        public static bool IsOutsideInclusive<T>(this T item, T min, T max) => Functions.Logical.IsOutsideInclusive(item, min, max);
        public static bool IsOutsideExclusive<T>(this T item, T min, T max) => Functions.Logical.IsOutsideExclusive(item, min, max);

        public static bool Invert(this bool item) => Functions.Logical.Invert(item);

        /// <summary>
        /// Builds a Range from item − plusOrMinus to item + plusOrMinus and asks it about value.
        /// For example, 10 with 0.5 gives 9.5 to 10.5.
        /// </summary>
        public static bool IsValueWithinRange(this double item, double value, double plusOrMinus)
        {
            var range = new Range();

            range.SetMax(item + plusOrMinus);
            range.SetMin(item - plusOrMinus);

            return range.ContainsValue(value, true);
        }
    }
}
