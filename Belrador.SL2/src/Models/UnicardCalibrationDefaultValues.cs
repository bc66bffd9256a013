/*
 * Gain and zero calibration defaults fixed at construction; the parameterless constructor gives
 * gain 1200 and zero 180, the same fallback used for unknown component names.
 */
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Models
{
    public class UnicardCalibrationDefaultValues : IUnicardCalibrationDefaultValues
    {
        public UnicardCalibrationDefaultValues()
        {
            Gain = 1200;
            Zero = 180;
        }

        public UnicardCalibrationDefaultValues(int gain, int zero)
        {
            Gain = gain;
            Zero = zero;
        }

        public int Gain { get; }

        public int Zero { get; }
    }
}
