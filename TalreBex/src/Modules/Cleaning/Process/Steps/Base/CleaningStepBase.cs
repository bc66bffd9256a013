/*
 * Shared logic for cleaning steps. Each step starts in auto control with progress reset, and
 * reports elapsed time at the start of every tick. The main helper,
 * HighVacEvacuateHoldAndGetIsDone, is called once per tick. It rough-pumps while pressure is above
 * the water seal limit, then runs the high vacuum pump until the mTorr target is reached, then
 * holds for the given minutes. After ten minutes of holding, it switches the pump on and off
 * between two configured mTorr limits.
 */
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Utils;
using Belrador.SL2;
using TalreBex.Infrastructure.Models.Base;
using TalreBex.Models.Core;
using TalreBex.Models.Instruments.Ovens;
using TalreBex.Modules.Cleaning.Process.Parameters;
using System;

namespace TalreBex.Modules.Cleaning.Process.Steps.Base
{
    internal abstract class CleaningStepBase : StepBase<CleaningParameters>
    {
        #region Private Fields

        /// <summary>
        /// Pressure in psia above which high vacuum is not engaged; rough pumping must first bring
        /// pressure to or below this value.
        /// </summary>
        private const double WATER_SEAL_PUMP_PSI = 3;
        /// <summary>
        /// Remembers between ticks which half of the on/off cycle the high vacuum pump is in; false
        /// means the pump is meant to be on.
        /// </summary>
        private bool _HighVacCycleOff = false;
        /// <summary>
        /// Starts when the mTorr target is first reached and is never stopped or reset in this
        /// class, so pressure rising back above target does not restart the hold count.
        /// </summary>
        private readonly BelradorStopwatch _HighVacHoldTimer = new BelradorStopwatch();

        #endregion

        #region Constructor

        public CleaningStepBase(CoreBase core, CleaningParameters parameters, string id, int interval = 500)
            : base(core, parameters, id, interval)
        {
        }

        #endregion

        #region Inherited Methods

        protected override bool Start()
        {
            SetStepState(StepStatusTypes.AutoControl);
            Parameters.Progress = 0;
            return base.Start();
        }

        #endregion

        #region Instrument Aliases

        internal E31XXOven Oven1 => Ovens.Oven1;
        internal E31XXOven Oven2 => Ovens.Oven2;
        internal E31XXOven Oven3 => Ovens.Oven3;
        internal E31XXOven Oven4 => Ovens.Oven4;
        #endregion

        #region Internal Methods

        private void StartHoldingTimerIfNecessary(double highVacTarget)
        {
            // Only the first tick at or below target starts the timer; later ticks leave it
            // running.
            if (!_HighVacHoldTimer.IsRunning && PressureSensors.MTorrSensor.Value <= highVacTarget)
            {
                _HighVacHoldTimer.Start();
            }
        }

        /// <summary>
        /// Returns true while rough pumping is still in charge, which tells the caller to skip high
        /// vacuum on this tick. At or below 3 psia it returns false and does nothing.
        /// </summary>
        protected bool HighVacEvacuateWithRoughPumpToLowerPsiaIfNecessary()
        {
            if (PressureSensors.PsiaSensor.Value <= WATER_SEAL_PUMP_PSI) { return false; }

            EvacuateBelowSafetyCutOff();
            return true;
        }

        protected override void OnTickBeginning()
        {
            SetElapsed(Elapsed);
            base.OnTickBeginning();
        }
        
        /// <summary>
        /// Opens the rough pump valve while pressure is at or above the cutoff target and closes it
        /// once pressure falls below that target.
        /// </summary>
        private void EvacuateBelowSafetyCutOff()
        {
            var safetyCutOffEvacuationTarget = GetSafetyCutOffEvacuationTarget();

            if (PressureSensors.PsiaSensor.Value < safetyCutOffEvacuationTarget)
            {
                Valves.RoughPump = false;
            }
            else
            {
                Valves.RoughPump = true;
                SetStatus($"Evacuating before engaging High Vac {PressureSensors.PsiaSensor.Value.ToString("N2")} ({WATER_SEAL_PUMP_PSI.ToString("N2")}) psia");
            }
        }

        /// <summary>
        /// Clamps the method's rough pump pressure into a cutoff below the water seal limit: 5
        /// becomes 2, 0 or -1 becomes 1, and 1.5 stays 1.5.
        /// </summary>
        private double GetSafetyCutOffEvacuationTarget()
        {
            var safteyCutOffEvacuationTarget = Parameters.Method.RoughPumpPressure;
            if (safteyCutOffEvacuationTarget >= WATER_SEAL_PUMP_PSI) { safteyCutOffEvacuationTarget = WATER_SEAL_PUMP_PSI - 1; }
            if (safteyCutOffEvacuationTarget <= 0) { safteyCutOffEvacuationTarget = 1; }
            return safteyCutOffEvacuationTarget;
        }

        /// <summary>
        /// Returns true only once holding is complete, and a zero or negative hold time finishes on
        /// the first tick that reaches the target. For example, with a target of 50 mTorr and 5
        /// minutes, a tick reading 48 starts the timer. The call then returns true on the first
        /// tick at least five minutes later.
        /// </summary>
        protected bool HighVacEvacuateHoldAndGetIsDone(double highVacTarget, double vacuumHoldTimeMins, string messageHeader)
        {
            var isDone = false;

            if (HighVacEvacuateWithRoughPumpToLowerPsiaIfNecessary()) { return isDone; }

            StartHoldingTimerIfNecessary(highVacTarget);

            if (_HighVacHoldTimer.IsRunning && vacuumHoldTimeMins <= 0)
            {
                isDone = true;
            }
            else if (_HighVacHoldTimer.IsRunning)
            {
                HoldHighVacuum(vacuumHoldTimeMins, messageHeader);
                if (_HighVacHoldTimer.Elapsed.TotalMinutes >= vacuumHoldTimeMins)
                {
                    isDone = true;
                }
            }
            else
            {
                // The target has not been reached yet, so keep the high vacuum pump on and report
                // pressure against the target.
                Valves.HighVacuumPump = true;
                SetStatus($"{messageHeader} Evacuating {PressureSensors.MTorrSensor.Value.ToString("N0")} ({highVacTarget}) mTorr");
            }

            return isDone;
        }

        private void HoldHighVacuum(double vacuumHoldTime, string messageHeader)
        {
            SetStatus($"{messageHeader} Holding {_HighVacHoldTimer.Elapsed.TotalMinutes.ToString("N2")} ({vacuumHoldTime}) mins ");

            // For the first ten minutes of holding the pump runs continuously; after that,
            // CycleHighVac takes over.
            if (_HighVacHoldTimer.Elapsed.TotalMinutes < 10)
            {
                Valves.HighVacuumPump = true;
                return;
            }

            CycleHighVac();
        }

        /// <summary>
        /// Switches between two limits: the pump turns off once pressure falls to
        /// CycleHighVacOffTargetMtorr and back on once it rises to CycleHighVacOnTargetMtorr. For
        /// example, with off at 20 and on at 40, readings of 25, 19, 30 and 41 leave the pump on,
        /// off, off and on.
        /// </summary>
        protected void CycleHighVac()
        {
            if (_HighVacCycleOff)
            {
                if (PressureSensors.MTorrSensor.Value >= Parameters.CycleHighVacOnTargetMtorr)
                {
                    _HighVacCycleOff = false;
                    Valves.HighVacuumPump = true;
                }
            }
            else
            {
                if (PressureSensors.MTorrSensor.Value <= Parameters.CycleHighVacOffTargetMtorr)
                {
                    _HighVacCycleOff = true;
                    Valves.HighVacuumPump = false;
                }
            }
        }

        #endregion

    }
}
