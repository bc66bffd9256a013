using System.Linq;
using Belrador.Common.Functions.Constants;

namespace Belrador.Common.Collections
{
    public class FlowRateTracker : FixedConcurrentQueue<FlowRateItem>
    {
        private double _CanisterVolume = 0;
        private FixedConcurrentQueue<double> _FlowRates;
        private double _Atmosphere = 0;

        /// <summary>
        /// Readings and computed flow rates share the same capacity. The atmosphere must use the
        /// same pressure unit as the queued values.
        /// </summary>
        public FlowRateTracker(int size, double canisterVolume, double atmosphere = 14.7) : base(size)
        {
            this._CanisterVolume = canisterVolume;
            this._FlowRates = new FixedConcurrentQueue<double>(size);
            this._Atmosphere = atmosphere;
        }

        public double FlowRate
        {
            get
            {
                // Until two readings apart in time are held no rate exists, and the flow is 0.
                return _FlowRates.DefaultIfEmpty().Average();
            }
        }

        public override void Enqueue(FlowRateItem obj)
        {
            base.Enqueue(obj);
            // The flow is recomputed after every enqueue, so each new rate covers the whole window
            // currently held.
            this.CalculateFlowRate();
        }

        #region private functions

        private void CalculateFlowRate()
        {
            // The pressure change runs from the oldest to the newest reading still in the window.
            double pDiff = this.Last().Value - this.First().Value;

            double time = this.Last().DT.Subtract(this.First().DT).TotalSeconds;

            // With only one item the time is 0 and no rate can be computed, so none is queued.
            if (time == 0)
            {
                return;
            }

            // (ΔP/atm)·V gives a volume at atmosphere, and 60/seconds makes it per minute. For
            // example ΔP 1.47 at atm 14.7 with V 6 over 30 s gives 0.6·2 = 1.2.
            double flowRate = ((pDiff / _Atmosphere) * _CanisterVolume) * (TimeConstants.SECS_IN_MIN / time);

            _FlowRates.Enqueue(flowRate);
        }

        #endregion private functions
    }
}
