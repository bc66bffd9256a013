/*
 * Defines a user control, built from its XAML, that exposes an on/off flag and four brushes as
 * dependency properties so that styles and bindings can set them. None of the properties has a
 * change callback, so this class runs no code when they change. Any visual effect must come
 * through bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrador.Common.Controls.Leds
{
    public partial class VectorLed : UserControl
    {
        public VectorLed() => InitializeComponent();

        /// <summary>
        /// This default brush is created once in the static metadata, so every VectorLed that does
        /// not set its own FillOffBrush shares the same instance.
        /// </summary>
        public static readonly DependencyProperty FillOffBrushProperty = DependencyProperty.Register("FillOffBrush", typeof(Brush), typeof(VectorLed), new PropertyMetadata(new SolidColorBrush(Colors.White)));
        /// <summary>
        /// This defaults to white, the same as FillOffBrush, so with both defaults left in place,
        /// switching IsOn gives no difference in colour.
        /// </summary>
        public static readonly DependencyProperty FillOnBrushProperty = DependencyProperty.Register("FillOnBrush", typeof(Brush), typeof(VectorLed), new PropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty InnerCircleBrushProperty = DependencyProperty.Register("InnerCircleBrush", typeof(Brush), typeof(VectorLed), new PropertyMetadata(new SolidColorBrush(Colors.White)));
        /// <summary>
        /// IsOn and the two fill brushes match the value order that VectorLedIsOnToBrushConverter
        /// expects: a bool, then the on brush, then the off brush.
        /// </summary>
        public static readonly DependencyProperty IsOnProperty = DependencyProperty.Register("IsOn", typeof(bool), typeof(VectorLed), new PropertyMetadata(false));
        /// <summary>
        /// Only the outer circle defaults to gray; the other three brushes default to white.
        /// </summary>
        public static readonly DependencyProperty OuterCircleBrushProperty = DependencyProperty.Register("OuterCircleBrush", typeof(Brush), typeof(VectorLed), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

        public Brush FillOffBrush
        {
            get => (Brush)GetValue(FillOffBrushProperty);
            set => SetValue(FillOffBrushProperty, value);
        }

        public Brush FillOnBrush
        {
            get => (Brush)GetValue(FillOnBrushProperty);
            set => SetValue(FillOnBrushProperty, value);
        }

        public Brush InnerCircleBrush
        {
            get => (Brush)GetValue(InnerCircleBrushProperty);
            set => SetValue(InnerCircleBrushProperty, value);
        }

        public bool IsOn
        {
            get => (bool)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        public Brush OuterCircleBrush
        {
            get => (Brush)GetValue(OuterCircleBrushProperty);
            set => SetValue(OuterCircleBrushProperty, value);
        }

    }
}
