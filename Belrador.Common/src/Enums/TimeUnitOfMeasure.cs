/*
 * None is the default. The option list offers Minute, Hour and Day.
 */
namespace Belrador.Common.Enums
{
    public enum TimeUnitOfMeasure
    {
        None,
        Minute,
        Hour,
        Day
    }
}
