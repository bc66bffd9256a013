/*
 * An immutable bundle of what the instrument needs at start-up: the event aggregator, board
 * number, port set, configuration model and oven controller types. The constructor takes all of
 * them as given, with no checks.
 */
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Modules.Configuration.Models;
using Prism.Events;

namespace TalreBex.Models.Instruments
{
    internal sealed class InstrumentParameters
    {
        #region Constructor

        internal InstrumentParameters(IEventAggregator eventAggregator,
                                        byte boardNumber,
                                        I3100Comports comports,
                                        IConfigurationModel configuration,
                                        IOvenControllers ovenControllers)
        {
            EventAggregator = eventAggregator;
            BoardNumber = boardNumber;
            Comports = comports;
            Configuration = configuration;
            OvenControllers = ovenControllers;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Properties are get-only, so a bundle cannot change after creation and different values
        /// need a new instance.
        /// </summary>
        internal byte BoardNumber { get; }
        internal I3100Comports Comports { get; }
        internal IOvenControllers OvenControllers { get; }
        internal IConfigurationModel Configuration { get; }
        internal IEventAggregator EventAggregator { get; }

        #endregion
    }
}
