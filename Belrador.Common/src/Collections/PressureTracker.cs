/*
 * Keeps recent pressure readings and judges them stable when few of them stray from the oldest
 * reading still held.
 */
using System;
using System.Linq;

namespace Belrador.Common.Collections
{
    public class PressureTracker : FixedConcurrentQueue<double>
    {
        public PressureTracker(int size) : base(size)
        {
        }

        public virtual bool IsStable(double variance, double percentage)
        {
            if (!this.Any())
            {
                return false;
            }

            double firstValue = this.First();
            double count = 0d;

            foreach (double pressure in this)
            {
                if (Math.Abs(pressure - firstValue) > variance)
                {
                    count++;
                }
            }

            // For example, 10 readings with 2 beyond variance give 0.2, which is stable when
            // percentage is 0.25. An empty tracker is never stable.
            if ((count / this.Count) < percentage)
            {
                return true;
            }

            return false;
        }
    }
}
