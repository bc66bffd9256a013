/*
 * Holds application identity values: the board number handed to the Unicard controller parameters,
 * the instrument ID, a Celsius label and a step delay.
 */
namespace TalreBex.Infrastructure.Constants
{
    public static class AppConstants
    {
        public const byte BOARD_NUMBER = 12;
        public const string INSTRUMENT_ID = "3100";
        public const string CELSIUS = "°C";
        public const double MIN_DELAY_BETWEEN_STEPS_SECS = 2;
    }
}
