/*
 * Loads a XAML-defined user control and adds one bindable boolean, IsLEDOn, which defaults to
 * false.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Leds
{
    public partial class RedVectorLed : UserControl
    {
        public RedVectorLed() => InitializeComponent();

        /// <summary>
        /// Registered with this class as owner, so its identifier is separate from the IsLEDOn of
        /// every other LED class.
        /// </summary>
        public static readonly DependencyProperty IsLEDOnProperty = DependencyProperty.Register("IsLEDOn", typeof(bool), typeof(RedVectorLed), new PropertyMetadata(false));

        public bool IsLEDOn
        {
            get => (bool)GetValue(IsLEDOnProperty);
            set => SetValue(IsLEDOnProperty, value);
        }
    }
}
