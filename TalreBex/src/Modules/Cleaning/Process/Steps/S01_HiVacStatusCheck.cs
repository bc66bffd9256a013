/*
 * A step that lights the cleaning LED on start and waits just over two seconds. It then ends if
 * the high vacuum controller is ready, and throws if it is not.
 */
using Belrador.Common.Utils;
using TalreBex.Models.Core;
using TalreBex.Modules.Cleaning.Process.Parameters;
using System;
using TalreBex.Modules.Cleaning.Process.Steps.Base;

namespace TalreBex.Modules.Cleaning.Process.Steps
{
    internal sealed class S01_HiVacStatusCheck : CleaningStepBase
    {
        #region Constructor

        public S01_HiVacStatusCheck(CoreBase coreBase, CleaningParameters parameters)
            : base(coreBase, parameters, "1")
        {
            GroupId = "1";
        }

        #endregion

        #region Inherited Methods

        protected override bool Start()
        {
            LEDs.IsCleaningLightOn = true;
            return base.Start();
        }

        protected override void Tick()
        {
            SetStatus("Checking HiVac Status");

            // Status is set on every tick, but the readiness check waits until more than two
            // seconds have elapsed.
            if (Elapsed.TotalSeconds <= 2) { return; }

            if (!HiVacController.IsReady)
            {
                SetStatus("Cleaning aborted.");
                throw new Exception("HiVac Pump Not Ready - Aborted");
            }

            // Stopping the timer ends the step once readiness is confirmed.
            StopTimer();
        }

        #endregion
    }
}
