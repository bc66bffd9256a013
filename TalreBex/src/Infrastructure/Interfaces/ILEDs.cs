namespace TalreBex.Infrastructure.Interfaces
{
    /// <summary>
    /// States of the front panel lights for the cleaning and leak check processes.
    /// </summary>
    internal interface ILEDs
    {
        /// <summary>
        /// Setting IsCleaningLightOn sets the Cleaning Light
        /// </summary>
        bool IsCleaningLightOn { get; }

        /// <summary>
        /// Setting IsLeakCheckLightOn sets the Leak Light
        /// </summary>
        bool IsLeakCheckLightOn { get; }
    }
}
