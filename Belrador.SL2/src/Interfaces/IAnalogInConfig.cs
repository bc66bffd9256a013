/*
 * Configures an analog input on top of calibration and event publishing. It adds a sensor range,
 * optional averaging over a set number of readings, and flags marking the input as a pressure or
 * voltage sensor.
 */
using Belrador.SL2.Models.Base;
using System;

namespace Belrador.SL2.Interfaces
{
  public interface IAnalogInConfig : ICalibration<double>, ICanPublishEvents
  {
    double SensorRange { get; }

    void SetSensorRange(double value);

    void SetAverageReadingSize(int size);

    void EnableAverageReading();

    void DisableAverageReading();

    void EnableFormattedValuePublishing();

    void DisableFormattedValuePublishing();

    /// <summary>
    /// Formatted and averaged values each have their own transform function and their own
    /// publishing on/off switch.
    /// </summary>
    void SetGetFormattedValueFunc(Func<double, double> value);

    void EnableFormattedAverageValuePublishing();

    void DisableFormattedAverageValuePublishing();

    void SetGetFormattedAverageValueFunc(Func<double, double> value);

    void SetIsPressureSensor(bool value);

    void SetDisplayName(string displayName);

    void SetIsVoltageSensor(bool value);
  }
}
