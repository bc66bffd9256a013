using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.Process;
using Belrador.Common.Utils;
using TalreBex.Constants;
using TalreBex.Infrastructure.Models.Base;
using TalreBex.Models.Core;

namespace TalreBex.Modules.HiVacOnOff.Process.Steps
{
    /// <summary>
    /// Starts the high vacuum pump through the remote lines: the start code, then neutral after the
    /// minimum delay. The start is refused while the manifold is above the start-up psia limit.
    /// </summary>
    internal sealed class S01_HiVacOn : StepBase
    {
        #region Private Fields

        private const int MESSAGE_PSIA_ABOVE_STARTUP_LIMIT = 305;
        /// <summary>
        /// Runs from the moment the start code is sent, so neutral follows it after the minimum
        /// delay.
        /// </summary>
        private readonly BelradorStopwatch _StartSignalWatch = new BelradorStopwatch();

        #endregion

        #region Constructor

        public S01_HiVacOn(CoreBase core, IProcessStatusPublisher processStatusPublisher)
            : base(core, processStatusPublisher, "HiVacOn")
        {
        }

        #endregion

        #region Inherited Methods

        /// <summary>
        /// The pressure is judged on the first tick rather than in Start, so the board has been
        /// read at least once when the process runs at start-up.
        /// </summary>
        protected override void Tick()
        {
            if (!_StartSignalWatch.IsRunning)
            {
                if (PressureSensors.PsiaSensor.Value > InstrumentConstants.MAX_PSIA_HI_VAC_STARTUP)
                {
                    SetStatus(MessageDictionary.GetMessageWithProvidedParameters(MESSAGE_PSIA_ABOVE_STARTUP_LIMIT, InstrumentConstants.MAX_PSIA_HI_VAC_STARTUP));
                    StopTimer();
                    return;
                }

                HiVacController.RemoteStartSignal();
                _StartSignalWatch.Start();
                SetStatus("High Vac Starting");
                return;
            }

            if (_StartSignalWatch.Elapsed.TotalSeconds < InstrumentConstants.MIN_DELAY_BETWEEN_STEPS_SECS) { return; }

            HiVacController.RemoteNeutralSignal();
            SetStatus("High Vac Started");
            StopTimer();
        }

        #endregion
    }
}
