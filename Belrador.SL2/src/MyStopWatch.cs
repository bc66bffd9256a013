/*
 * Holds one shared stopwatch; each call to Start replaces any earlier one with a new, already
 * running stopwatch.
 */
using System.Diagnostics;

namespace Belrador.SL2
{
    public static class MyStopWatch
    {
        private static Stopwatch _Stp;

        public static void Start()
        {
            _Stp = Stopwatch.StartNew();
        }

        public static void WriteTicks()
        {
        }

        public static void WriteMS()
        {
        }
    }
}
