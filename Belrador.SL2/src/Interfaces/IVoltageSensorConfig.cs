/*
 * Configures a voltage sensor as a calibrated, display-named component that can publish events.
 * Its ValueMultiple is read-only here and changes through SetValueMultiple.
 */
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using System.ComponentModel;

namespace Belrador.SL2.Interfaces
{
    public interface IVoltageSensorConfig
        : ICalibration<double>,
        IUnicardComponent,
        INotifyPropertyChanged,
        ICanPublishEvents
    {
        double ValueMultiple { get; }

        void SetValueMultiple(double value);
    }
}
