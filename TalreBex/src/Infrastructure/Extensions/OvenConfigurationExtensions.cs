/*
 * Supplies display labels for AuxConfiguration values, which the auxiliary configuration dropdown
 * uses; E3112Oven shows as "3112D (TC)", and values that are not named members show as "Error".
 */
using TalreBex.Infrastructure.Enums;

namespace TalreBex.Infrastructure.Extensions
{
    internal static class OvenConfigurationExtensions
    {
        public static string GetDisplayName(this AuxConfiguration ovenConfig)
        {
            return ovenConfig switch
            {
                AuxConfiguration.None => "None",
                AuxConfiguration.E3108Fan => "3108D (Fan)",
                AuxConfiguration.E3112Oven => "3112D (TC)",
                _ => "Error"
            };
        }
    }
}
