/*
 * Base for timer-driven classes that act on the instrument. It keeps the event aggregator and the
 * instrument, and exposes the instrument's ovens, high vacuum controller, fans, LEDs, pressure
 * sensors and valves as protected shortcuts. The first constructor makes a top-level core with its
 * own status publisher named "Core" and an interval of 500. The second builds an object that
 * shares the instrument and aggregator of an existing core and takes its publisher and interval
 * from the caller.
 */
using Belrador.Common.Modules.ApplicationStatus.Models;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Common.Modules.Interfaces;
using Belrador.Common.Modules.Logging.Models;
using Belrador.Common.Modules.Logging.Publishers;
using Belrador.Common.Modules.Timers;
using Belrador.SL2.Models;
using TalreBex.Infrastructure.Models;
using TalreBex.Models.Instruments;
using TalreBex.Models.Instruments.HiVac;
using TalreBex.Models.Instruments.Ovens;
using Prism.Events;
using System;

namespace TalreBex.Models.Core
{
    internal abstract class CoreBase : TimerBase, IDisposable
    {
        #region Private Fields

        private readonly CoreBase _Core;
        private Instrument _Instrument;
        private bool _Disposed;
        #endregion Private Fields

        #region Protected Properties

        protected IEventAggregator EventAggregator { get; }
        /// <summary>
        /// Every instrument shortcut reads through _Instrument at call time, so the instrument must
        /// be set before any of them is used.
        /// </summary>
        protected internal bool IsCommunicating => _Instrument.IsCommunicating;

        protected E3100Ovens Ovens => _Instrument.Ovens;

        protected HiVacController HiVacController => _Instrument.HiVacController;

        protected Fans Fans => _Instrument.Fans;

        protected LEDs LEDs => _Instrument.LEDs;

        protected PressureSensors PressureSensors => _Instrument.PressureSensors;

        protected Valves Valves => _Instrument.Valves;

        #endregion Protected Properties

        #region Constructors

        internal CoreBase(IEventAggregator eventAggregator, Instrument instrument)
         : base(new ProcessStatusPublisher(eventAggregator, "Core", "Default"), 500)
        {
            _Instrument = instrument;
            EventAggregator = eventAggregator;
        }

        /// <summary>
        /// Copies the instrument and aggregator from the given core instead of taking new ones, so
        /// all objects built this way drive the same instrument model; core must not be null.
        /// </summary>
        internal CoreBase(CoreBase core, Belrador.Common.Modules.Process.IProcessStatusPublisher processStatusPublisher, int interval = 500)
         : base(processStatusPublisher, interval)
        {
            _Instrument = core._Instrument;
            EventAggregator = core.EventAggregator;
            _Core = core;
        }

        #endregion Constructors

        #region Internal Methods

        /// <summary>
        /// Delegates to the instrument, which turns off valves, LEDs, ovens and fans in that order.
        /// </summary>
        internal void SetIdleSetpoints() => _Instrument.SetIdleSetpoints();

        #endregion Internal Methods

        #region virtual methods

        /// <summary>
        /// Virtual so a subclass can change what is sent when its tick signals that the link is
        /// active.
        /// </summary>
        protected virtual void SendLinkActive()
        {
            _Instrument.SendLinkActive();
        }
        /// <summary>
        /// Records disposal once and always forwards to the timer base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                _Disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
