namespace Belrador.Modbus.Controllers.HMI
{
    /// <summary>
    /// The unit the controller's front panel shows and reports temperatures in. The numbers are
    /// the values written to its temperature unit register (assumed, see OV4x8Registers).
    /// </summary>
    public enum TemperatureFormat : ushort
    {
        /// <summary>
        /// Degrees Fahrenheit.
        /// </summary>
        Fahrenheit = 0,

        /// <summary>
        /// Degrees Celsius.
        /// </summary>
        Celsius = 1
    }
}
