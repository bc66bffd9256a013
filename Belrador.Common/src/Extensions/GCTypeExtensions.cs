using Belrador.Common.Enums;
using Belrador.Common.Functions.Converters;


namespace Belrador.Common.Extensions
{
    /// <summary>
    /// Thin forwarders to GCTypeConverter, so mapping rules live in that class.
    /// </summary>
    public static class GCTypeExtensions
    {
        /// <summary>
        /// Returns whatever GCTypeConverter maps for this GC type.
        /// </summary>
        public static ContactType GetContactType(this GCType value)
        {
            return GCTypeConverter.ConvertToContactType(value);
        }

        /// <summary>
        /// Gets the display string for GCType.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string GetDisplayName(this GCType value)
        {
            // Display text comes from the converter, not from a switch in this file.
            return GCTypeConverter.ConvertToDisplayString(value);
        }
    }
}
