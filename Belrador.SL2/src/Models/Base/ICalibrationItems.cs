/*
 * Pairs the Gain and Zero calibration items of a component.
 */
namespace Belrador.SL2.Models.Base
{
    public interface ICalibrationItems
    {
        ICalibrationItem<int> Gain { get; }

        ICalibrationItem<int> Zero { get; }
    }
}
