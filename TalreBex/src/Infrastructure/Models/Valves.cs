/*
 * Drives the rough pump, high-vacuum pump and diluent solenoids of a unicard controller by name.
 * When they are set through these properties, at most one of them is open at a time.
 */
using System.Runtime.CompilerServices;
using Belrador.MVVM.Models;
using Belrador.SL2.Controllers;
using TalreBex.Infrastructure.Interfaces;
using Belrador.SL2.Interfaces;

namespace TalreBex.Infrastructure.Models
{
    internal class Valves : IValves
    {
        #region Fields
        private readonly UnicardController _UnicardController;
        #endregion Fields

        #region Constructor
        internal Valves(UnicardController controller)
        {
            _UnicardController = controller;
        }
        #endregion Constructor

        #region IValves Implementation
        public bool RoughPump
        {
            get { return _UnicardController.GetSolenoid(nameof(RoughPump)).Value; }
            set { SetSolenoidValue(value); }
        }

        public bool HighVacuumPump
        {
            get { return _UnicardController.GetSolenoid(nameof(HighVacuumPump)).Value; }
            set { SetSolenoidValue(value); }
        }

        public bool Diluent
        {
            get { return _UnicardController.GetSolenoid(nameof(Diluent)).Value; }

            set { SetSolenoidValue(value); }
        }

        /// <summary>
        /// CallerMemberName fills propertyName with the calling property's name, e.g. "Diluent",
        /// which is also the solenoid name the getters look up.
        /// </summary>
        private void SetSolenoidValue(bool value, [CallerMemberName]string propertyName = null)
        {
            // Opening a valve first closes all three. For example, Diluent = true sets
            // HighVacuumPump, RoughPump and Diluent to false, then Diluent to true. Closing
            // touches only its own solenoid, which keeps the false assignments in TurnOffAllValves
            // from recursing.
            if (value)
            {
                TurnOffAllValves();
            }

            _UnicardController.GetSolenoid(propertyName).SetValue(value);
        }

        public void Refresh()
        {
            // Refreshes, by name, every solenoid the controller lists, not only the three exposed
            // here.
            foreach (var valve in _UnicardController.GetSolenoids())
            {
                _UnicardController.RefreshComponent(valve.Name);
            }
        }
        #endregion IValves Implementation

        internal void TurnOffAllValves()
        {
            HighVacuumPump = false;
            RoughPump = false;
            Diluent = false;
        }
    }
}
