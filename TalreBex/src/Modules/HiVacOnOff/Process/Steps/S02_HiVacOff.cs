using Belrador.Common.Modules.Process;
using TalreBex.Constants;
using TalreBex.Infrastructure.Models.Base;
using TalreBex.Models.Core;

namespace TalreBex.Modules.HiVacOnOff.Process.Steps
{
    /// <summary>
    /// Stops the high vacuum pump: closes the high vacuum valve, sends the stop code, then neutral
    /// after the minimum delay.
    /// </summary>
    internal sealed class S02_HiVacOff : StepBase
    {
        #region Constructor

        public S02_HiVacOff(CoreBase core, IProcessStatusPublisher processStatusPublisher)
            : base(core, processStatusPublisher, "HiVacOff")
        {
        }

        #endregion

        #region Inherited Methods

        /// <summary>
        /// The valve is closed before the stop code, so the manifold is isolated from a slowing
        /// pump.
        /// </summary>
        protected override bool Start()
        {
            Valves.HighVacuumPump = false;
            HiVacController.RemoteStopSignal();
            SetStatus("High Vac Stopping");
            return base.Start();
        }

        protected override void Tick()
        {
            if (Elapsed.TotalSeconds < InstrumentConstants.MIN_DELAY_BETWEEN_STEPS_SECS) { return; }

            HiVacController.RemoteNeutralSignal();
            SetStatus("High Vac Stopped");
            StopTimer();
        }

        #endregion
    }
}
