/*
 * Error categories. Unspecified is the zero default for an unset value.
 */
namespace Belrador.Common.Globalization.Dictionaries
{
    public enum BelradorErrorTypes
    {
        Unspecified,
        HeaterSetpoint,
        ValueOutOfRange,
        Communication,
        Configuration,
        Step
    }
}
