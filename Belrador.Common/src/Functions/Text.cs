/*
 * Truncate keeps the first maxLength characters, passes null or empty input unchanged and throws
 * on a negative maxLength.
 */
using System;

namespace Belrador.Common.Functions
{
    public static class Text
    {
        public static string Truncate(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) { return value; }
            return value.Substring(0, Math.Min(value.Length, maxLength));
        }
    }
}
