/*
 * Builds and fronts the instrument model. Initialize creates the 3100 hardware object from the
 * startup parameters, a high vacuum controller over it, and the oven set for the configured ports
 * and controller types, all sharing one event aggregator. Most properties pass straight through to
 * the hardware object, so callers such as the core reach fans, LEDs, sensors and valves here
 * without holding that object.
 */
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Controllers;
using TalreBex.Infrastructure.Models;
using TalreBex.Models.Instruments.E3100;
using TalreBex.Models.Instruments.HiVac;
using TalreBex.Models.Instruments.Ovens;
using TalreBex.Startup;
using Prism.Events;

namespace TalreBex.Models.Instruments
{
    internal sealed class Instrument : EventAggregatorBindableBase
    {
        #region Private Fields
        private Instrument3100 _Instrument3100;
        #endregion Private Fields

        #region Constructors

        internal Instrument(I3100StartupParameters parameters) : base(parameters.E3100ControllerParameters.EventAggregator)
        {
            Initialize(parameters);
        }

        #endregion Constructors

        #region Properties
        internal HiVacController HiVacController { get; private set; }
        /// <summary>
        /// Pass-through properties read _Instrument3100 on each access, so they are valid only
        /// after Initialize has run in the constructor.
        /// </summary>
        internal byte Instrument3100Comport => _Instrument3100.Comport;

        internal bool IsCommunicating => _Instrument3100.IsCommunicating;
        internal E3100Ovens Ovens { get; private set; }
        /// <summary>
        /// Oven shortcuts go through Ovens rather than the hardware object, because the ovens are
        /// built separately from their own ports and controller types.
        /// </summary>
        internal E31XXOven Oven1 => Ovens.Oven1;
        internal E31XXOven Oven2 => Ovens.Oven2;
        internal E31XXOven Oven3 => Ovens.Oven3;
        internal E31XXOven Oven4 => Ovens.Oven4;
        internal Fans Fans => _Instrument3100.Fans;

        internal LEDs LEDs => _Instrument3100.LEDs;
        internal PressureSensors PressureSensors => _Instrument3100.PressureSensors;       
        internal TemperatureZones TemperatureZones => _Instrument3100.TemperatureZones;
        internal Valves Valves => _Instrument3100.Valves;
        #endregion Properties
        #region Initialization Methods
        private void Initialize(I3100StartupParameters parameters)
        {
            _Instrument3100 = new Instrument3100(parameters);
            // The controller is built after the hardware object because it is handed that object.
            HiVacController = new HiVacController(parameters.E3100ControllerParameters.EventAggregator, _Instrument3100);
            Ovens = new E3100Ovens(parameters.E3100ControllerParameters.EventAggregator,
                                                parameters.E3100Comports,
                                                parameters.OvenControllers);
        }

        #endregion Initialization Methods

        #region Internal Methods

        internal void Refresh() => _Instrument3100.Refresh();

        internal void SaveCalibrationData() => _Instrument3100.SaveCalibrationData();

        internal void SendLinkActive() => _Instrument3100.SendLinkActive();

        /// <summary>
        /// Turns outputs off in a fixed order: valves first, then LEDs, ovens and fans. The core
        /// calls this at start-up and the cleaning process calls it when a run ends.
        /// </summary>
        internal void SetIdleSetpoints()
        {
            Valves.TurnOffAllValves();
            LEDs.TurnOffAllLEDs();
            Ovens.TurnOffAllOvens();
            Fans.TurnOffAllFans();
        }


        #endregion Internal Methods

    }
}
