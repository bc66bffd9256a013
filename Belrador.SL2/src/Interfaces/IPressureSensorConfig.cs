/*
 * Configures a pressure sensor on top of calibration and event publishing. It adds a sensor range,
 * a switch to use the DAC value, averaging with a set size and on/off switch, and a custom
 * calculation function. Formatted and averaged-formatted values have their own transform functions
 * and publishing switches.
 */
using Belrador.SL2.Models.Base;
using System;

namespace Belrador.SL2.Interfaces
{
  public interface IPressureSensorConfig : ICanPublishEvents, ICalibration<double>
  {
    double SensorRange { get; }

    void SetSensorRange(double value);

    bool IsDACValue { get; }

    void UseDacValue(bool value);

    void SetDisplayName(string displayName);

    void SetAverageReadingSize(int size);

    void EnableAverageReading();

    void DisableAverageReading();

    void SetCustomCalculate(Func<double, double> customCalculate);

    void EnableFormattedValuePublishing();

    void DisableFormattedValuePublishing();

    void SetGetFormattedValueFunc(Func<double, double> value);

    void EnableFormattedAverageValuePublishing();

    void DisableFormattedAverageValuePublishing();

    void SetGetFormattedAverageValueFunc(Func<double, double> value);
  }
}
