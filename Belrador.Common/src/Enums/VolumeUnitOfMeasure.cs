/*
 * Volume unit choices, with None as the zero default.
 */
namespace Belrador.Common.Enums
{
    public enum VolumeUnitOfMeasure
    {
        None,
        Milliliters,
        Liters,
        CubicCentimeter,
    }
}
