/*
 * Named, refreshable calibrated value with Gain and Zero items and a display name. It adds
 * average, formatted and formatted-average readings typed double whatever TValue is.
 */
using Belrador.MVVM.Models;
using System.ComponentModel;

namespace Belrador.SL2.Models.Base
{
    public interface ICalibration<TValue>
        : IComponentValue<TValue>,
        ICalibrationItems,
        IUnicardComponent,
        IRefreshable,
        INotifyPropertyChanged
    {
        IComponentValue<double> AverageValue { get; }

        IComponentValue<double> FormattedValue { get; }

        IComponentValue<double> FormattedAverageValue { get; }
    }
}
