/*
 * Multiply meters by METER_TO_FOOT: 2 m × 3.2808 = 6.5616 ft.
 */
namespace Belrador.Common.Functions.Constants
{
    public static class LengthConstants
    {
        public const double METER_TO_FOOT = 3.2808;
    }
}
