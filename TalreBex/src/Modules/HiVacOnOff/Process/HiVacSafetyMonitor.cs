using System;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.Process;
using Belrador.Common.Utils;
using TalreBex.Constants;
using TalreBex.Infrastructure.Enums;
using TalreBex.Models.Core;

namespace TalreBex.Modules.HiVacOnOff.Process
{
    /// <summary>
    /// Polls the high vacuum pump like the core does and trips on an overheat, on a low speed held
    /// longer than the configured duration, or on the high vacuum valve staying open above the psia
    /// cutoff. A trip closes the high vacuum valve, stops the pump and shows the error; neutral
    /// follows after the minimum delay.
    /// </summary>
    internal sealed class HiVacSafetyMonitor : CoreBase
    {
        #region Private Fields

        private readonly Core _Core;
        private readonly BelradorStopwatch _LowRPMWatch = new BelradorStopwatch();
        private readonly BelradorStopwatch _AbovePsiaCutoffWatch = new BelradorStopwatch();
        private readonly BelradorStopwatch _TripWatch = new BelradorStopwatch();
        /// <summary>
        /// Set by a trip and cleared once no trip condition holds, so a lasting fault trips once.
        /// </summary>
        private bool _IsTripped;

        #endregion

        #region Error Message References

        private const int ERROR_OVERHEAT = 300;
        private const int ERROR_LOW_RPM_DURATION_EXCEEDED = 302;
        private const int ERROR_ABOVE_MAX_ALLOWED_PSIA = 303;

        #endregion

        #region Constructor

        internal HiVacSafetyMonitor(Core core, IProcessStatusPublisher processStatusPublisher)
            : base(core, processStatusPublisher)
        {
            _Core = core;
            // Like the core tick, the monitor never ends by time.
            IsTimeOutEnabled = false;
            StartTimer();
        }

        #endregion

        #region Inherited Methods

        protected override void Tick()
        {
            var error = GetTripError();
            if (error == null)
            {
                _IsTripped = false;
            }
            else if (!_IsTripped)
            {
                Trip(error.Value);
            }

            if (_TripWatch.IsRunning && _TripWatch.Elapsed.TotalSeconds >= InstrumentConstants.MIN_DELAY_BETWEEN_STEPS_SECS)
            {
                _TripWatch.Reset();
                HiVacController.RemoteNeutralSignal();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the error number of the first trip condition that holds, or null.
        /// </summary>
        private int? GetTripError()
        {
            if (HiVacController.IsOverheating) { return ERROR_OVERHEAT; }

            var maxLowRPMDuration = GetMaxLowRPMDuration(_Core.ConfigurationViewModel.MaxLowRPMDuration);
            if (IsHeldLongerThan(_LowRPMWatch, HiVacController.IsWaiting && !HiVacController.IsReady, maxLowRPMDuration))
            {
                return ERROR_LOW_RPM_DURATION_EXCEEDED;
            }

            var isAboveCutoff = Valves.HighVacuumPump && PressureSensors.PsiaSensor.Value > InstrumentConstants.HIGH_VACUUM_PUMP_PSIA_SAFETY_CUTOFF;
            if (IsHeldLongerThan(_AbovePsiaCutoffWatch, isAboveCutoff, TimeSpan.FromSeconds(InstrumentConstants.MAX_SECONDS_ALLOWED_ABOVE_PRESSURE_CUTOFF)))
            {
                return ERROR_ABOVE_MAX_ALLOWED_PSIA;
            }

            return null;
        }

        /// <summary>
        /// Times how long the condition has held without a break. A null limit never trips.
        /// </summary>
        private static bool IsHeldLongerThan(BelradorStopwatch watch, bool condition, TimeSpan? limit)
        {
            if (!condition)
            {
                watch.Reset();
                return false;
            }

            watch.StartIfNotRunning();
            return limit.HasValue && watch.Elapsed > limit.Value;
        }

        private static TimeSpan? GetMaxLowRPMDuration(MaxLowRPMDuration value)
        {
            return value switch
            {
                MaxLowRPMDuration.FiveMinutes => TimeSpan.FromMinutes(5),
                MaxLowRPMDuration.TenMinutes => TimeSpan.FromMinutes(10),
                MaxLowRPMDuration.TwentyMinutes => TimeSpan.FromMinutes(20),
                MaxLowRPMDuration.OneHour => TimeSpan.FromHours(1),
                MaxLowRPMDuration.TwoHours => TimeSpan.FromHours(2),
                MaxLowRPMDuration.FourHours => TimeSpan.FromHours(4),
                _ => null
            };
        }

        private void Trip(int error)
        {
            _IsTripped = true;
            Valves.HighVacuumPump = false;
            HiVacController.RemoteStopSignal();
            _TripWatch.Restart();
            SetError(ErrorDictionary.GetErrorMessage(error));
        }

        #endregion
    }
}
