/*
 * None is the default. The option list offers only Foot and Meter.
 */
namespace Belrador.Common.Enums
{
    public enum LengthUnitOfMeasure
    {
        None,
        Foot,
        Meter
    }
}
