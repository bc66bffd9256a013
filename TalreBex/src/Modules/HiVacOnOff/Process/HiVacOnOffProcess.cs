using System;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.Process;
using TalreBex.Infrastructure.Enums;
using TalreBex.Models.Core;
using TalreBex.Modules.HiVacOnOff.Process.Steps;
using Prism.Events;

namespace TalreBex.Modules.HiVacOnOff.Process
{
    /// <summary>
    /// Turns the high vacuum pump on (parameter 1) or off (parameter 0) through the remote lines.
    /// Core owns the one instance, runs it for the autostart setting and hands it to the HIVAC
    /// ON/OFF buttons. The pump is watched for safety trips from construction on.
    /// </summary>
    internal sealed class HiVacOnOffProcess : ProcessBase
    {
        #region Private and Protected Fields

        private readonly Core _Core;
        private readonly HiVacSafetyMonitor _SafetyMonitor;
        private const int HIGH_VAC_ON = 1;

        #endregion

        #region Error Message References

        private const int MESSAGE_INSTRUMENT_IS_3100A = 302;

        #endregion

        #region Constructor

        internal HiVacOnOffProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator)
        {
            _Core = core;
            _SafetyMonitor = new HiVacSafetyMonitor(core, ProcessStatusPublisher);
        }

        #endregion

        #region Inherited Methods

        /// <summary>
        /// The parameter is the int 1 or 0, from Core and from the HIVAC ON/OFF buttons; anything
        /// other than 1 turns the pump off. The result is true when the pump was not switched.
        /// </summary>
        protected override bool PerformProcess(object obj)
        {
            if (Convert.ToInt32(obj) != HIGH_VAC_ON)
            {
                return !PerformWork(new S02_HiVacOff(_Core, ProcessStatusPublisher));
            }

            // The configuration resolved at start-up decides, so Autodetect counts as the model
            // that was detected.
            if (_Core.E3100Configuration == E3100Configuration.E3100A)
            {
                SetStatus(MessageDictionary.GetMessage(MESSAGE_INSTRUMENT_IS_3100A));
                return true;
            }

            return !PerformWork(new S01_HiVacOn(_Core, ProcessStatusPublisher));
        }

        #endregion
    }
}
