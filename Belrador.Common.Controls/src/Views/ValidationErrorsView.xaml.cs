/*
 * A XAML-defined user control that exposes one bindable string, ErrorDetail, with no change
 * callback.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Views
{
    public partial class ValidationErrorsView : UserControl
    {
        public ValidationErrorsView() => InitializeComponent();
        /// <summary>
        /// Defaults to an empty string rather than null, so an unset instance returns a non-null
        /// string.
        /// </summary>
        public static readonly DependencyProperty ErrorDetailProperty = DependencyProperty.Register("ErrorDetail", typeof(string), typeof(ValidationErrorsView), new PropertyMetadata(string.Empty));
        public string ErrorDetail
        {
            get => (string)GetValue(ErrorDetailProperty);
            set => SetValue(ErrorDetailProperty, value);
        }
    }
}
