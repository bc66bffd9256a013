/*
 * None is the default and is left out of the option list.
 */
namespace Belrador.Common.Enums
{
    public enum PressureUnitOfMeasure
    {
        None,
        Psi,
        InHg,
        MmHg,
        KPa,
        Millibar,
        Torr,
    }
}
