/*
 * Adds a zone's controller, its calibration and renaming to the read-only temperature zone view.
 */
namespace Belrador.SL2.Interfaces
{
    public interface ITemperatureZone<TValue>
        : ITemperatureZoneReadOnly<TValue>
    {
        ITemperatureZoneController<TValue> Controller { get; }

        Models.Base.ICalibration<double> GetCalibration();

        void SetDisplayName(string displayName);
    }
}
