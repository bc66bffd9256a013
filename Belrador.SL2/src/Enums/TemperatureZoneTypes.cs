namespace Belrador.SL2.Enums
{
    /// <summary>
    /// Indicates the Types of all the aux streams. Numeric values are set explicitly, so stored or
    /// transmitted values remain stable if members are reordered.
    /// </summary>
    public enum TemperatureZoneTypes : byte
    {
        /// <summary>
        /// Heater
        /// </summary>
        Heater = 0,

        /// <summary>
        /// Cryo
        /// </summary>
        Cryo = 1,

        /// <summary>
        /// Valve
        /// </summary>
        Valve = 2,

        /// <summary>
        /// PID
        /// </summary>
        Pid = 3,

        /// <summary>
        /// TEC fan
        /// </summary>
        TECFan = 4,

        /// <summary>
        /// Oven
        /// </summary>
        Oven = 5
    }

    /// <summary>
    /// Maps each zone type to its display text; any value outside the six defined members, such as
    /// a cast byte of 6, yields "Error".
    /// </summary>
    public static class TemperatureZoneTypesExtensions
    {
        public static string GetDisplayName(this TemperatureZoneTypes temperatureZoneType)
        {
            switch (temperatureZoneType)
            {
                case TemperatureZoneTypes.Heater:
                    return "Heater";
                case TemperatureZoneTypes.Cryo:
                    return "Cryo";
                case TemperatureZoneTypes.Valve:
                    return "Valve";
                case TemperatureZoneTypes.Pid:
                    return "Pid";
                case TemperatureZoneTypes.TECFan:
                    return "TEC Fan";
                case TemperatureZoneTypes.Oven:
                    return "Oven";
                default:
                    return "Error";
            }
        }
    }
}
