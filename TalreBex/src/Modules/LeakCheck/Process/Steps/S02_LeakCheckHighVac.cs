using Belrador.Common.Globalization.Dictionaries;
using TalreBex.Constants;
using TalreBex.Models.Core;
using TalreBex.Modules.LeakCheck.Process.Parameters;
using TalreBex.Modules.LeakCheck.Process.Steps.Base;
using LeakCheckConstants = TalreBex.Modules.LeakCheck.Constants.LeakCheckConstants;

namespace TalreBex.Modules.LeakCheck.Process.Steps
{
    /// <summary>
    /// Evacuates with the high vacuum until the mTorr sensor reads at or below the file's high
    /// vacuum target, which passes the leak check. The leak check fails when the mTorr drop stalls
    /// first.
    /// </summary>
    internal sealed class S02_LeakCheckHighVac : LeakCheckStepBase
    {
        #region Private Fields

        private const int MESSAGE_PASSED = 310;
        private readonly double _HighVacTarget;

        #endregion

        #region Constructor

        public S02_LeakCheckHighVac(CoreBase core, LeakCheckParameters parameters)
            : base(core, parameters, "LeakCheckHighVac")
        {
            TimeOutMinutes = 240;
            _HighVacTarget = Parameters.Method.HighVacTarget;
        }

        #endregion

        #region Inherited Methods

        protected override void Tick()
        {
            var mTorr = PressureSensors.MTorrSensor.Value;
            SetStatus($"Leak Check High Vac Evacuate {mTorr:N0} ({_HighVacTarget}) mTorr");

            if (mTorr <= _HighVacTarget)
            {
                SetStatus(MessageDictionary.GetMessageWithProvidedParameters(MESSAGE_PASSED, _HighVacTarget));
                StopTimer();
                return;
            }

            // The high vacuum is engaged only at or below the psia cutoff, as in cleaning;
            // above it the rough pump takes over again.
            if (PressureSensors.PsiaSensor.Value <= InstrumentConstants.HIGH_VACUUM_PUMP_PSIA_SAFETY_CUTOFF)
            {
                Valves.HighVacuumPump = true;
            }
            else
            {
                Valves.RoughPump = true;
            }

            if (IsDropBelowMinimum(mTorr, LeakCheckConstants.MINIMUM_MTORR_CHANGE_PER_MINUTE))
            {
                FailVacuumNotReached();
            }
        }

        #endregion
    }
}
