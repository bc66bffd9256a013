using Belrador.Common.Globalization.Dictionaries;
using TalreBex.Models.Core;
using TalreBex.Modules.LeakCheck.Constants;
using TalreBex.Modules.LeakCheck.Process.Parameters;
using TalreBex.Modules.LeakCheck.Process.Steps.Base;

namespace TalreBex.Modules.LeakCheck.Process.Steps
{
    /// <summary>
    /// Rough pumps until the PSIA sensor reads at or below the file's rough pump target. When the
    /// drop stalls, the leak check fails: as an open canister port while still above the port-open
    /// threshold, otherwise as a vacuum not reached.
    /// </summary>
    internal sealed class S01_LeakCheckRoughPump : LeakCheckStepBase
    {
        #region Private Fields

        private const int MESSAGE_PORT_OPEN = 312;
        private readonly double _RoughPumpTarget;

        #endregion

        #region Constructor

        public S01_LeakCheckRoughPump(CoreBase core, LeakCheckParameters parameters)
            : base(core, parameters, "LeakCheckRoughPump")
        {
            TimeOutMinutes = 60;
            _RoughPumpTarget = Parameters.Method.RoughPumpTarget;
        }

        #endregion

        #region Inherited Methods

        /// <summary>
        /// The leak check light stays on until the idle setpoints at the end of the process.
        /// </summary>
        protected override bool Start()
        {
            LEDs.IsLeakCheckLightOn = true;
            return base.Start();
        }

        protected override void Tick()
        {
            var psia = PressureSensors.PsiaSensor.Value;
            SetStatus($"Leak Check Rough Pump Evacuate {psia:N2} ({_RoughPumpTarget:N2}) psia");

            // Reading exactly the target counts as done; the valve is left open for the next step.
            if (psia <= _RoughPumpTarget)
            {
                StopTimer();
                return;
            }

            Valves.RoughPump = true;

            if (!IsDropBelowMinimum(psia, LeakCheckConstants.MINIMUM_PSIA_CHANGE_PER_MINUTE)) { return; }

            if (psia > LeakCheckConstants.PORT_OPEN_LEAK_THRESHOLD_PSIA)
            {
                Fail(MessageDictionary.GetMessage(MESSAGE_PORT_OPEN));
                return;
            }

            FailVacuumNotReached();
        }

        #endregion
    }
}
