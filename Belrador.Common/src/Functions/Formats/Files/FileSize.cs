/*
 * Formats byte counts with base-1024 size suffixes.
 */
using System;

namespace Belrador.Common.Functions.Formats.Files
{
    public static class FileSize
    {
        /// <summary>
        /// Byteses to string.
        /// </summary>
        /// <param name="byteCount">The byte count.</param>
        /// <returns></returns>
        public static string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
            // Zero is caught first because Math.Log(0) is negative infinity.
            if (byteCount == 0)
                return "0" + suf[0];
            // For 1536, log base 1024 is about 1.06, so place is 1 and 1536/1024 = 1.5 gives
            // "1.5KB". The sign is restored afterwards, so -2048 gives "-2KB".
            long bytes = Math.Abs(byteCount);
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double num = Math.Round(bytes / Math.Pow(1024, place), 1);
            return (Math.Sign(byteCount) * num).ToString() + suf[place];
        }
    }
}
