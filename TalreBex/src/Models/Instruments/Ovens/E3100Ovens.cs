/*
 * Owns the four ovens with IDs 1 to 4 and polls them from a System.Threading.Timer. Initialize
 * creates the timer without starting it, builds each oven from the comport and controller type
 * looked up for its ID, and turns all heaters off. Only then does the constructor start the timer,
 * so polling begins after every oven exists and has been told to turn off.
 */
using Belrador.Modbus.Aggregators;
using Belrador.Modbus.Controllers.OvenController;
using Belrador.Modbus.Enums;
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Models.Instruments.Ovens.Infrastructure.Models;
using Prism.Events;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace TalreBex.Models.Instruments.Ovens
{
    internal sealed class E3100Ovens : BindableBase
    {
        #region Variables

        private Timer? _Tmr;
        private readonly Dictionary<int, E31XXOven> _OvensByID = new();

        #endregion Variables

        #region Constructors

        public E3100Ovens(IEventAggregator eventAggregator, I3100Comports comports, IOvenControllers ovenControllers)
        {
            Initialize(eventAggregator, comports, ovenControllers);

            StartTimer();
        }

        #endregion Constructors

        #region Properties

        public E31XXOven Oven1 => _OvensByID[1];

        public E31XXOven Oven2 => _OvensByID[2];

        public E31XXOven Oven3 => _OvensByID[3];

        public E31XXOven Oven4 => _OvensByID[4];

        #endregion Properties

        #region Methods

        private void Initialize(IEventAggregator eventAggregator, I3100Comports comports, IOvenControllers ovenControllers)
        {
            // The single-argument Timer constructor leaves the timer stopped until Change is
            // called.
            _Tmr = new(MainLoop);

            for (int index = 1; index < 5; index++)
            {
                _OvensByID.Add(index, GenerateOven(eventAggregator, comports, ovenControllers, index));
            }

            TurnOffAllOvens();
        }

        /// <returns>True if any ovens are communicating</returns>
        internal bool GetIsAnyCommunicating() => _OvensByID.Values.Where(x => x.IsCommunicating).Any();

        /// <summary>
        /// Runs on a thread-pool thread about once a second and calls Communicate on each oven,
        /// iterating over a list snapshot of the dictionary values.
        /// </summary>
        private void MainLoop(object state) => _OvensByID.Values
            .ToList()
            .ForEach(x => x.Communicate());

        internal void SetAllOvenSetpoints(int heaterSetPoint)
        {
            // Ovens whose controller reports comport 0 are skipped, so only ovens assigned a port
            // receive the new setpoint.
            foreach (var oven in _OvensByID.Values.Where(x => x.Oven.Comport != 0))
            {
                oven.SetSetpoint(heaterSetPoint);
            }
        }

        internal void TurnOffAllOvens()
        {
            _OvensByID.Values.ToList()
                .ForEach(x => x.TurnOff());
        }

        private void StartTimer()
        {
            // A due time of 0 fires MainLoop immediately, and it then repeats every 1000 ms.
            _ = (_Tmr?.Change(0, 1000));
        }

        private E31XXOven GenerateOven(IEventAggregator eventAggregator, I3100Comports comports, IOvenControllers ovenControllers, int ovenID)
        {
            OvenParameters parameters = new(eventAggregator,
                ovenID,
                comports.GetOvenComport(ovenID),
                ovenControllers.GetOvenController(ovenID));

            return new E31XXOven(parameters);
        }
        #endregion Methods
    }
}
