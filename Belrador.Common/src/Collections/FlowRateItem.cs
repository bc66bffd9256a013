/*
 * Stamps a reading with the local clock time at construction, and neither value can change
 * afterwards.
 */
using System;

namespace Belrador.Common.Collections
{
    public class FlowRateItem
    {
        public FlowRateItem(double value)
        {
            this.Value = value;
            this.DT = DateTime.Now;
        }

        public DateTime DT { get; private set; }
        public double Value { get; private set; }
    }
}
