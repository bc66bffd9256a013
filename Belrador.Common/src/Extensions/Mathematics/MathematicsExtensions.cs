/*
 * Extension forms of Rounding.RoundNullables for nullable double and decimal, called as
 * value.RoundNullables(2).
 */
using Belrador.Common.Functions.Mathematics;

namespace Belrador.Common.Extensions.Mathematics
{
    public static class MathematicsExtensions
    {
        public static double? RoundNullables(this double? value, int decimals) => Rounding.RoundNullables(value, decimals);
        public static decimal? RoundNullables(this decimal? value, int decimals) => Rounding.RoundNullables(value, decimals);
    }
}
