/*
 * Holds a component's default calibration Gain and Zero as plain integers.
 */
namespace Belrador.SL2.Interfaces
{
    public interface IUnicardCalibrationDefaultValues
    {
        int Gain { get; }

        int Zero { get; }
    }
}
