/*
 * A multi-value binding converter that picks one of two brushes from a boolean. It expects values
 * in the order bool, on brush, off brush, and ignores any values after the third. Conversion back
 * to the sources is turned off.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Belrador.Common.Controls.Leds
{
    public class VectorLedIsOnToBrushConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null) return Binding.DoNothing;
            // If the binding has null input or fewer than three values, the converter returns
            // Binding.DoNothing, so the target keeps its current value instead of receiving an
            // error.
            if (values.Count() < 3) return Binding.DoNothing;
            var firstType = values[0] is bool;
            var secondType = values[1] is Brush;
            var thirdType = values[2] is Brush;
            // This check fails if any value has the wrong type, including
            // DependencyProperty.UnsetValue while a source is still unresolved, and the target is
            // then left unchanged. For example, {true, red, gray} passes and returns red, while
            // {null, red, gray} returns DoNothing.
            if (!firstType | !secondType | !thirdType) return Binding.DoNothing;

            bool isOn = (bool)values[0];
            var onBrush = (Brush)values[1];
            var offBrush = (Brush)values[2];
            return isOn ? onBrush : offBrush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Returns one Binding.DoNothing per source type, so a two-way binding never writes
            // anything back to any source.
            var buf = new object[targetTypes.Count()];
            for (int i = 0; i < targetTypes.Count(); i++) buf[i] = Binding.DoNothing;
            return buf;
        }
    }
}
