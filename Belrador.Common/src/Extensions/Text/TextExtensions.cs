/*
 * Extension form of Text.Truncate, called as value.Truncate(maxLength).
 */
using Belrador.Common.Functions;

namespace Belrador.Common.Extensions.Text
{
    public static class TextExtensions
    {
        public static string Truncate(this string value, int maxLength) => Functions.Text.Truncate(value, maxLength);
    }
}
