using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrador.SL2.Controllers.TemperatureZones
{
    /// <summary>
    /// Converts a 0-255 heater power byte into a repeating 10-step on/off pattern. Power is grouped
    /// into ten tiers, and each tier maps to one fixed pattern with that many "on" slots out of 10.
    /// </summary>
    internal sealed class PWMLookUpTable
    {
        #region Fields

        //Pulse out of every 10
        private static readonly bool[] _Pulse10  = { true, false, false, false, false, false, false, false, false, false };
        private static readonly bool[] _Pulse20  = { true, false, false, false, false, true , false, false, false, false };
        private static readonly bool[] _Pulse30  = { true, false, false, true , false, false, true , false, false, false };
        private static readonly bool[] _Pulse40  = { true, false, true , false, false, true , false, true , false, false };
        private static readonly bool[] _Pulse50  = { true, false, true , false, true , false, true , false, true , false };
        private static readonly bool[] _Pulse60  = { true, true , false, true , false, true , false, true , false, true  };
        private static readonly bool[] _Pulse70  = { true, true , false, true , true , false, true , true , true , false };
        private static readonly bool[] _Pulse80  = { true, true , false, true , true , true , true , false, true , true  };
        private static readonly bool[] _Pulse90  = { true, true , true , true , true , false, true , true , true , true  };
        private static readonly bool[] _Pulse100 = { true, true , true , true , true , true , true , true , true , true  };

        private static readonly bool[][] _PulseTablesByTierLevel =
        {
            _Pulse10,
            _Pulse20,
            _Pulse30,
            _Pulse40,
            _Pulse50,
            _Pulse60,
            _Pulse70,
            _Pulse80,
            _Pulse90,
            _Pulse100
        };

        /// <summary>
        /// Upper bound (inclusive) of each tier, in the same order as _PulseTablesByTierLevel. For
        /// example, power 26 is tier 0 (1 of 10 on), and power 27 is tier 1 (2 of 10 on).
        /// </summary>
        private static readonly byte[] _TierBreaks = { 26, 51, 77, 102, 128, 153, 179, 204, 230, 255 };

        private readonly Dictionary<byte, int> _TierLevelByPower = new Dictionary<byte, int>();

        //lookup for each power level
        private readonly ReadOnlyDictionary<byte, bool[]> _PWMTableByPower;

        //to keep track of where we are in the 10 array for each power level
        internal int Index { get; private set; }

        //remember the last power used so the index can be reset when needed
        private byte _CurrentPower;

        #endregion

        #region Constructors

        internal PWMLookUpTable()
        {
            this._PWMTableByPower = this.PopulateTables();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the next slot of the pattern for this power and advances Index. A power of 0
        /// always returns false, and Index is left unchanged.
        /// </summary>
        internal bool GetNextPulse(byte power)
        {
            if (this.DoesIndexNeedToReset(power))
            {
                this.ResetIndex();
            }

            // Stored before the zero check, so a later nonzero power sees a previous power of 0
            // and restarts the pattern at slot 0.
            this._CurrentPower = power;

            if (this._CurrentPower == 0)
            {
                return false;
            }
            // Index runs 0-9 here, because a value of 10 was reset at the top of this call.
            return this._PWMTableByPower[power][this.Index++];
        }
        
        /// <summary>
        /// Changing power within the same tier keeps the current position, so the pulse train
        /// carries on without a restart. Moving to a different tier, or coming back from 0, starts
        /// the new pattern at its first slot.
        /// </summary>
        private bool DoesIndexNeedToReset(byte power)
        {
            //Keep track of the index so the "train" of pulses is accurate when going from power level to another
            //Make sure it resets even at the same power level

            //if we are at 10 already, reset!
            if (this.Index > 9)
            {
                return true;
            }

            //Now check if this is the same power.  
            if (this._CurrentPower == power)
            {
                return false;
            }

            //Don't reset if heading to power 0
            if (power == 0)
            {
                return false;
            }
            //yes reset if last pwm was 0
            if (this._CurrentPower == 0)
            {
                return true;
            }
          
            //otherwise go by tier break
            var currentTierLevel = this._TierLevelByPower[this._CurrentPower];
            var newTierLevel = this._TierLevelByPower[power];

            if (currentTierLevel == newTierLevel)
            {
                return false;
            }

            return true;
        }

        private ReadOnlyDictionary<byte, bool[]> PopulateTables()
        {
            var pwmTableByPower = new Dictionary<byte, bool[]>();

            var tierLevel = 0;

            var tier = _TierBreaks[tierLevel];

            // Fills powers 1 through 255, full power included; an int counter, as a byte could
            // not pass 255 to end the loop. Power 0 is handled in GetNextPulse before any lookup.
            for (var i = 1; i <= byte.MaxValue; i++)
            {
                // Advances at most one tier per step. That works because every break is more than
                // one above the previous one.
                if (i > tier)
                {
                    tier = _TierBreaks[++tierLevel];
                }

                this._TierLevelByPower.Add((byte)i, tierLevel);
                pwmTableByPower.Add((byte)i, _PulseTablesByTierLevel[tierLevel]);
            }

            return new ReadOnlyDictionary<byte, bool[]>(pwmTableByPower);
        }

        private void DansReferenceEmailPWM()
        {
        }

        private void ResetIndex()
        {
            this.Index = 0;
        }

        #endregion
    }
}
