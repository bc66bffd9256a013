namespace Belrador.Modbus.Controllers.OvenController
{
    /// <summary>
    /// The Modbus register map of the OV 4x8 oven controller, kept in this one place. These
    /// addresses are not recorded anywhere in the code base: they are ASSUMED (a common layout for
    /// panel temperature controllers) and must be checked against the controller's manual.
    /// </summary>
    internal static class OV4x8Registers
    {
        #region Constants
        /// <summary>
        /// The controller's slave address (factory default; one controller per com port).
        /// </summary>
        internal const byte SLAVE_ADDRESS = 1;

        /// <summary>
        /// Holding register of the process value (the measured temperature), read with function 03.
        /// </summary>
        internal const ushort PROCESS_VALUE = 0x1000;

        /// <summary>
        /// Holding register of the setpoint, read with function 03 and written with function 06.
        /// </summary>
        internal const ushort SETPOINT = 0x1001;

        /// <summary>
        /// Holding register of the temperature unit shown and reported, written with function 06;
        /// it takes the values of <see cref="HMI.TemperatureFormat"/>.
        /// </summary>
        internal const ushort TEMPERATURE_UNIT = 0x1095;

        /// <summary>
        /// Temperatures are signed 16-bit registers in tenths of a degree: 1234 is 123.4 degrees.
        /// </summary>
        internal const double TEMPERATURE_SCALE = 10d;
        #endregion
    }
}
