namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// Calibrated value whose scaled value and raw count can both be set (by the board processor).
    /// </summary>
    internal interface ICalibrationSetValues<TValue>
        : ICalibrationSetValue<TValue>,
        IComponentSetRawValue<TValue>
    {
    }
}
