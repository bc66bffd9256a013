/*
 * Exposes the two auxiliary temperature zones of a unicard controller, plus refresh and
 * calibration load/apply across every zone the controller lists. An aux zone is taken from the
 * controller by its property name only when that slot's configuration equals
 * AuxConfiguration.E3112Oven. Otherwise a fresh inert zone is returned whose readings are zero and
 * whose commands do nothing and report success. The configurations are fixed at construction, so
 * the choice for each slot never changes for an instance.
 */
using Belrador.SL2.Controllers;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Interfaces;

namespace TalreBex.Infrastructure.Models
{
    internal class TemperatureZones : ITemperatureZones
    {
        #region Fields
        private readonly UnicardController _UnicardController;
        private readonly AuxConfiguration _Oven1Config;
        private readonly AuxConfiguration _Oven2Config;
        #endregion Fields

        #region Constructor
        internal TemperatureZones(UnicardController controller, AuxConfiguration auxConfig1, AuxConfiguration auxConfig2)
        {
            _UnicardController = controller;
            _Oven1Config = auxConfig1;
            _Oven2Config = auxConfig2;
        }
        #endregion Constructor

        #region ITemperatureZone Implementation
        /// <summary>
        /// Looks up the zone named "Aux1" on every read. With any other oven configuration, each
        /// read returns a new fake zone, so references are not the same between reads.
        /// </summary>
        public ITemperatureZone<double> Aux1
        {
            get
            {
                return _Oven1Config.Equals(AuxConfiguration.E3112Oven) ?
                    _UnicardController.GetTemperatureZone(nameof(Aux1)) :
                    _DummyTemperatureZone;
            }
        }

        public ITemperatureZone<double> Aux2
        {
            get
            {
                return _Oven2Config.Equals(AuxConfiguration.E3112Oven) ?
                    _UnicardController.GetTemperatureZone(nameof(Aux2)) :
                    _DummyTemperatureZone;
            }
        }

        /// <summary>
        /// Creates a new fake instance per read. It holds no state, so separate instances behave
        /// alike.
        /// </summary>
        private ITemperatureZone<double> _DummyTemperatureZone
        {
            get { return new FakeTemperatureZone(); }
        }

        public void Refresh()
        {
            // Refreshes through each zone's Controller, covering every zone the controller lists,
            // not only Aux1 and Aux2. Fake zones are never reached here.
            foreach (var temp in _UnicardController.GetTemperatureZones())
            {
                temp.Controller.Refresh();
            }
        }

        public void LoadAllCalibrationSetpoints()
        {
            foreach (var temp in _UnicardController.GetTemperatureZones())
            {
                // Relies on each listed zone also implementing ICalibrationItems. For every zone,
                // gain is loaded before zero.
                var tZone = temp as ICalibrationItems;
                tZone.Gain.LoadSetpoint();
                tZone.Zero.LoadSetpoint();
            }
        }

        public void ApplyAllCalibrationSetpoints()
        {
            foreach (var temp in _UnicardController.GetTemperatureZones())
            {
                // Uses the same traversal as loading, applying the gain setpoint and then the zero
                // setpoint to each zone.
                var tZone = temp as ICalibrationItems;
                tZone.Gain.ApplySetpoint();
                tZone.Zero.ApplySetpoint();
            }
        }

        #endregion ITemperatureZone Implementation

        /// <summary>
        /// Inert zone used when a slot holds no E3112 oven: readings are zero, the name is "Fake"
        /// and the status is "None".
        /// </summary>
        private class FakeTemperatureZone : ITemperatureZone<double>
        {
            #region Constants
            const double VALUE = 0;
            const string NAME = "Fake";
            const string STATUS = "None";
            #endregion Constants

            public byte HeaterMax
            {
                get { return 0; }
            }

            public byte HeaterPower
            {
                get { return 0; }
            }

            /// <summary>
            /// Reported as tripped, unlike the neutral false and zero values elsewhere.
            /// </summary>
            public bool IsSafetyTripped
            {
                get { return true; }
            }

            public bool IsSetpointAliasEnabled
            {
                get { return false; }
            }

            public double Setpoint
            {
                get { return VALUE; }
            }

            public double SetpointAlias
            {
                get { return VALUE; }
            }

            public string Status
            {
                get { return STATUS; }
            }

            public double Value
            {
                get { return VALUE; }
            }

            public string Name
            {
                get { return NAME; }
            }

            public double HeaterPowerPercent
            {
                get { return VALUE; }
            }

            /// <summary>
            /// Controller, Gain and Zero each return a new fake object on every read.
            /// </summary>
            public ITemperatureZoneController<double> Controller
            {
                get { return new FakeController(); }
            }

            public ICalibrationItem<int> Gain
            {
                get { return new FakeCalibrationItem(); }
            }

            public ICalibrationItem<int> Zero
            {
                get { return new FakeCalibrationItem(); }
            }

            public string SafetyMessage
            {
                get { throw new System.NotImplementedException(); }
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            public Belrador.SL2.Models.Base.ICalibration<double> GetCalibration()
            {
                throw new System.NotImplementedException();
            }

            public void SetDisplayName(string displayName)
            {
                throw new System.NotImplementedException();
            }

            /// <summary>
            /// Controller with fixed answers: cooling is true, heating is false, and it is within
            /// any setpoint range. Its setters accept any value, return true and store nothing.
            /// </summary>
            private class FakeController : ITemperatureZoneController<double>
            {
                public string DebugStatus  => STATUS;

                public double Value  => VALUE;

                public string Name  => NAME;

                /// <summary>
                /// Reads int.MinValue, unlike the zero used for the other numeric readings.
                /// </summary>
                public int HeaterPowerOffset  => int.MinValue;

                public void DisableSetpointAlias() { }

                public void EnableSetpointAlias() { }

                public string GetStatus() { return DebugStatus; }

                public string GetStatus(string prefix) { return DebugStatus; }

                public string GetTemperatureZoneType() { return "FakeTemperatureZone"; }

                public bool IsCooling(double offset = 0) { return true; }

                public bool IsHeating(double offset = 0) { return false; }

                public bool IsWithinSetpointRange(double absoluteWindow, bool inclusive = true) { return true; }

                public bool IsWithinSetpointRange(double min, double max, bool inclusive = true) { return true; }

                public void Refresh() { }

                public void ResetSafety() { }

                public bool SetHeaterMax(byte value) { return true; }

                public void SetHeaterPowerOffset(int value) { }

                public bool SetSetpoint(double value) { return true; }

                public bool SetSetpoint(double value, byte heaterMax) { return true; }

                public bool SetSetpointAlias(double value) { return true; }

                public bool SetValue(double value) { return true; }

                public void ShutDownHeater() { }

                public void TurnOffHeater(double setpoint = 0) { }
            }

            /// <summary>
            /// Calibration item that keeps nothing: the Setpoint setter discards its value, Value
            /// stays 0, and SetpointWillChangeValue is false.
            /// </summary>
            private class FakeCalibrationItem : Belrador.SL2.Models.Base.ICalibrationItem<int>
            {
                public int Setpoint
                {
                    get { return 0; }
                    set { }
                }

                public int Value
                {
                    get { return 0; }
                }

                public string Name
                {
                    get { return NAME; }
                }

                public void ApplySetpoint()
                {
                }

                public void LoadSetpoint()
                {
                }

                public bool SetValue(int value)
                {
                    return true;
                }

                public bool SetToDefaultValue()
                {
                    // Goes through SetValue(0), which ignores its argument, so this returns true.
                    return SetValue(0);
                }

                public void SetSetpointToDefaultValue()
                {
                    throw new System.NotImplementedException();
                }

                public bool SetpointWillChangeValue
                {
                    get { return false; }
                }
            }
        }
    }
}
