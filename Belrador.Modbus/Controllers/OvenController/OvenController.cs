using Belrador.Modbus.Aggregators;
using Belrador.Modbus.Controllers.HMI;
using Belrador.Modbus.Enums;
using Belrador.Modbus.Protocols;
using Prism.Events;
using System;

namespace Belrador.Modbus.Controllers.OvenController
{
    /// <summary>
    /// The temperature controller of one oven, a Modbus RTU slave on COM{Comport}. Each
    /// <see cref="Communicate"/> reads the process value and setpoint and publishes them as
    /// <see cref="Events.OvenChangedEvent"/>s. Thread-safe: the poll timer and the process steps
    /// call it at the same time, and one request/reply exchange runs at a time.
    /// </summary>
    public class OvenController
    {
        #region Fields
        private readonly object _Lock = new object();
        /// <summary>
        /// Null for a disabled controller, so it can do no I/O.
        /// </summary>
        private readonly ModbusRtuMaster _Master;
        private readonly OvenChangedPublisher _Publisher;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new instance of the <see cref="OvenController"/> class.
        /// </summary>
        /// <param name="eventAggregator">The aggregator the values are published on; may be null.</param>
        /// <param name="type">The controller model; None disables the controller.</param>
        /// <param name="comport">The com port number; 0 disables the controller.</param>
        /// <param name="id">The oven id the published values carry.</param>
        internal OvenController(IEventAggregator eventAggregator, OvenControllerType type, byte comport, int id)
        {
            Comport = comport;
            Id = id;
            IsDisabled = type == OvenControllerType.None || comport == 0;
            _Master = IsDisabled ? null : new ModbusRtuMaster(comport);
            _Publisher = new OvenChangedPublisher(eventAggregator, this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The com port number; 0 means not assigned.
        /// </summary>
        public byte Comport { get; }

        /// <summary>
        /// The oven id.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// True for controller type None or comport 0: the controller is never addressed.
        /// </summary>
        public bool IsDisabled { get; }

        /// <summary>
        /// True when the last <see cref="Communicate"/> read both values.
        /// </summary>
        public bool IsCommunicating { get; private set; }

        /// <summary>
        /// The last process value (oven temperature) read, in degrees.
        /// </summary>
        public double Value { get; private set; }

        /// <summary>
        /// The last setpoint read or written, in degrees.
        /// </summary>
        public double Setpoint { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the process value and setpoint, updates <see cref="IsCommunicating"/> and, when
        /// both were read, publishes "Value" and "Setpoint".
        /// </summary>
        public void Communicate()
        {
            if (IsDisabled) { return; }

            double value, setpoint;
            ushort rawValue = 0, rawSetpoint = 0;
            lock (_Lock)
            {
                IsCommunicating = _Master.ReadHoldingRegister(OV4x8Registers.SLAVE_ADDRESS, OV4x8Registers.PROCESS_VALUE, out rawValue)
                    && _Master.ReadHoldingRegister(OV4x8Registers.SLAVE_ADDRESS, OV4x8Registers.SETPOINT, out rawSetpoint);
                if (!IsCommunicating) { return; }

                Value = value = ToTemperature(rawValue);
                Setpoint = setpoint = ToTemperature(rawSetpoint);
            }

            // Published outside the lock, so a subscriber can call back into this controller.
            _Publisher.Publish(nameof(Value), value);
            _Publisher.Publish(nameof(Setpoint), setpoint);
        }

        /// <summary>
        /// Writes the setpoint; the heater then regulates to it. <see cref="Setpoint"/> takes it
        /// only when the controller accepted it.
        /// </summary>
        public void SetSetpoint(double setpoint)
        {
            if (IsDisabled) { return; }

            lock (_Lock)
            {
                if (_Master.WriteSingleRegister(OV4x8Registers.SLAVE_ADDRESS, OV4x8Registers.SETPOINT, ToRegister(setpoint)))
                {
                    Setpoint = setpoint;
                }
            }
        }

        /// <summary>
        /// Turns the heater off by writing a setpoint of 0 degrees.
        /// </summary>
        public void TurnOffHeater()
        {
            SetSetpoint(0d);
        }

        /// <summary>
        /// Sets the unit the controller shows and reports temperatures in.
        /// </summary>
        /// <param name="isCelsius">True for degrees Celsius, false for Fahrenheit.</param>
        /// <returns>True when the controller accepted it; otherwise false.</returns>
        public bool SendTemperatureFormat(bool isCelsius)
        {
            if (IsDisabled) { return false; }

            var format = isCelsius ? TemperatureFormat.Celsius : TemperatureFormat.Fahrenheit;
            lock (_Lock)
            {
                return _Master.WriteSingleRegister(OV4x8Registers.SLAVE_ADDRESS, OV4x8Registers.TEMPERATURE_UNIT, (ushort)format);
            }
        }

        /// <summary>
        /// A register holds a signed temperature in tenths of a degree.
        /// </summary>
        private static double ToTemperature(ushort register) => (short)register / OV4x8Registers.TEMPERATURE_SCALE;

        private static ushort ToRegister(double temperature) => (ushort)(short)Math.Round(temperature * OV4x8Registers.TEMPERATURE_SCALE);
        #endregion
    }
}
