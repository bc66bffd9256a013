namespace Belrador.Modbus.Enums
{
    /// <summary>
    /// The model of temperature controller fitted to an oven. The names are stored in the override
    /// file, so they must not change.
    /// </summary>
    public enum OvenControllerType
    {
        /// <summary>
        /// No controller: the oven is disabled and never addressed.
        /// </summary>
        None,

        /// <summary>
        /// The OV 4x8 temperature controller, addressed by Modbus RTU.
        /// </summary>
        OV_4x8
    }
}
