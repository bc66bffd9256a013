using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Utils;
using TalreBex.Infrastructure.Models.Base;
using TalreBex.Models.Core;
using TalreBex.Modules.LeakCheck.Constants;
using TalreBex.Modules.LeakCheck.Process.Parameters;

namespace TalreBex.Modules.LeakCheck.Process.Steps.Base
{
    /// <summary>
    /// Shared logic for the leak check steps: the pressure must keep falling by the minimum drop
    /// per minute until the step's target is reached, or the leak check fails.
    /// </summary>
    internal abstract class LeakCheckStepBase : StepBase<LeakCheckParameters>
    {
        #region Private Fields

        private const int MESSAGE_VACUUM_NOT_REACHED = 311;
        /// <summary>
        /// The drop is judged over whole minutes, the unit of the minimum rates.
        /// </summary>
        private const double RATE_WINDOW_MINUTES = 1;
        private readonly BelradorStopwatch _RateWindow = new BelradorStopwatch();
        private double _RateWindowStartPressure;

        #endregion

        #region Constructor

        public LeakCheckStepBase(CoreBase core, LeakCheckParameters parameters, string id)
            : base(core, parameters, id)
        {
        }

        #endregion

        #region Inherited Methods

        protected override void OnTickBeginning()
        {
            SetElapsed(Elapsed);
            base.OnTickBeginning();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns true at the end of a minute in which the pressure fell by less than the minimum
        /// drop. The first call opens the first window.
        /// </summary>
        protected bool IsDropBelowMinimum(double pressure, double minimumDropPerMinute)
        {
            if (!_RateWindow.IsRunning)
            {
                _RateWindowStartPressure = pressure;
                _RateWindow.Start();
                return false;
            }

            if (_RateWindow.Elapsed.TotalMinutes < RATE_WINDOW_MINUTES) { return false; }

            var isBelowMinimum = _RateWindowStartPressure - pressure < minimumDropPerMinute * RATE_WINDOW_MINUTES;
            _RateWindowStartPressure = pressure;
            _RateWindow.Restart();
            return isBelowMinimum;
        }

        /// <summary>
        /// Fails the leak check with the vacuum-not-reached message, which names the file's target
        /// and both minimum rates.
        /// </summary>
        protected void FailVacuumNotReached()
        {
            Fail(MessageDictionary.GetMessageWithProvidedParameters(MESSAGE_VACUUM_NOT_REACHED,
                Parameters.Method.HighVacTarget,
                LeakCheckConstants.MINIMUM_MTORR_CHANGE_PER_MINUTE,
                LeakCheckConstants.MINIMUM_PSIA_CHANGE_PER_MINUTE));
        }

        /// <summary>
        /// Shows the message as the status and as the step's error, then ends the step.
        /// </summary>
        protected void Fail(string message)
        {
            SetStatus(message);
            SetError(message);
            StopTimer();
        }

        #endregion
    }
}
