/*
 * Defines the instrument model choices, where Autodetect is resolved at startup, and maps each
 * choice to its display label.
 */
namespace TalreBex.Infrastructure.Enums
{
    public enum E3100Configuration
    {
        Autodetect,
        E3100A,
        E3100D,
    }

    internal static class E3100ConfigurationExtensions
    {
        public static string GetDisplayName(this E3100Configuration value)
        {
            // Any value outside the three named members, such as an integer cast to the enum, is
            // shown as "Error".
            return value switch
            {
                E3100Configuration.Autodetect => "Auto Detect",
                E3100Configuration.E3100A => "3100A",
                E3100Configuration.E3100D => "3100D",
                _ => "Error"
            };
        }
    }
}
