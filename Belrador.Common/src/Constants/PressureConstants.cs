/*
 * Factors that convert psia into other units by multiplication, for example 14.696 psia ×
 * 2.0360206576 ≈ 29.92 inHg.
 */
namespace Belrador.Common.Constants
{
    public static class PressureConstants
    {
        public const double PSIA_TO_INCH_HG = 2.0360206576;
        public const double PSIA_TO_MILLIMETER_HG = 51.714924102;
        public const double PSIA_TO_MILLIBAR = 68.9475728;
        public const double SEA_LEVEL_PSIA = 14.696;
        public const double PSIA_TO_TORR = 51.71493186;
        public const double PSIA_TO_KILOPASCAL = 6.89475728;

    }
}
