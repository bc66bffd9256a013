/*
 * Turns each Autostart value into the text shown to users; AlwaysOn shows as "Always On", and any
 * value that is not a named member shows as "Error".
 */
using TalreBex.Infrastructure.Enums;

namespace TalreBex.Infrastructure.Extensions
{
    internal static class AutostartExtensions
    {
        public static string GetDisplayName(this Autostart autostart)
        {
            return autostart switch
            {
                Autostart.AlwaysOn => "Always On",
                Autostart.AlwaysOff => "Always Off",
                Autostart.NoChange => "No Change",
                _ => "Error"
            };
        }
    }
}
