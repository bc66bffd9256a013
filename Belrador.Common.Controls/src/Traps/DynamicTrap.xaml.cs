/*
 * Shows a value as one of three XAML-named rectangles, red, blue or base, picked by the
 * temperature band. When the value changes, the static callback forwards to the instance handler.
 * That handler rounds the value to an int, sets the other two rectangles to zero opacity, and
 * scales the opacity of the chosen one.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Traps
{
    public partial class DynamicTrap : UserControl
    {
        public DynamicTrap() => InitializeComponent();

        public static readonly DependencyProperty MyTemperatureProperty = DependencyProperty.Register("MyTemperature", typeof(double), typeof(DynamicTrap), new PropertyMetadata(0.0, OnMyTemperatureChanged));
        public static readonly RoutedEvent MyTemperatureChangeEvent;

        public double MyTemperature
        {
            get => (double)GetValue(MyTemperatureProperty);
            set => SetValue(MyTemperatureProperty, value);
        }

        /// <summary>
        /// The callback runs only when the value actually changes, so at the default 0.0 the
        /// rectangles keep whatever opacities the XAML gives them.
        /// </summary>
        static void OnMyTemperatureChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) => (obj as DynamicTrap).OnMyTemperatureChanged(args);

        private void OnMyTemperatureChanged(DependencyPropertyChangedEventArgs args)
        {
            // Convert.ToInt32 rounds to the nearest whole number and takes the even one on a tie,
            // so 40.4 becomes 40 and falls in the base band, while 40.6 becomes 41 and falls in
            // the red band.
            var myTemp = Convert.ToInt32(args.NewValue);
            if (myTemp > 40)
            {
                myRecBase.Opacity = 0.0;
                myRecBlue.Opacity = 0.0;
                // Integer division makes steps of 20 degrees. For example, 41 gives 41/20 = 2, so
                // opacity 0.2, and 60 gives 3, so 0.3.
                myRecRed.Opacity = (myTemp / 20) / 10.0;
            }
            else if (myTemp < 20)
            {
                myRecBase.Opacity = 0.0;
                myRecRed.Opacity = 0.0;
                // Division truncates toward zero, so -19 through 19 give 0 and use the 0.1
                // fallback so that blue stays faintly visible. For example, -45 gives -2, abs 2,
                // so opacity 0.2.
                var opacity = Math.Abs(myTemp / 20) / 10.0;
                if (opacity > 0.0)
                    myRecBlue.Opacity = opacity;
                else
                    myRecBlue.Opacity = 0.1;
            }
            else if (myTemp >= 20 & myTemp <= 40)
            {
                myRecBlue.Opacity = 0.0;
                myRecRed.Opacity = 0.0;
                // This uses steps of five degrees: 20 gives 4, so 0.4; 37 gives 7, so 0.7; 40
                // gives 8, so 0.8.
                myRecBase.Opacity = Math.Abs(myTemp / 5) / 10.0;
            }
        }
    }
}
