/*
 * Builds a status line such as "Oven 150 (200)°C", with whole-degree actual and setpoint values.
 */
namespace Belrador.Common.Functions.Formats.Status
{
    public static class Temperatures
    {
        public static string Format(string message, double actual, double setpoint)
        {
            return string.Format("{0} {1} ({2})°C", message, actual.ToString("N0"), setpoint.ToString("N0"));
        }
    }
}
