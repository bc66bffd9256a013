/*
 * A XAML-defined user control that exposes three bindable boolean flags. UseShortFileName defaults
 * to true, and ShowFileName and ShowRestartRequired default to false. None of them has a change
 * callback, so the class runs no code when they change; their effect depends on what binds to
 * them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Views
{
    public partial class FileInfoView : UserControl
    {
        public FileInfoView() => InitializeComponent();

        /// <summary>
        /// Of the three flags, only this one defaults to true, so a bare instance starts with it
        /// set.
        /// </summary>
        public static readonly DependencyProperty UseShortFileNameProperty = DependencyProperty.Register("UseShortFileName", typeof(bool), typeof(FileInfoView), new PropertyMetadata(true));
        /// <summary>
        /// Defaults to false, so it must be set explicitly to become true.
        /// </summary>
        public static readonly DependencyProperty ShowFileNameProperty = DependencyProperty.Register("ShowFileName", typeof(bool), typeof(FileInfoView), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to false like ShowFileName and is registered the same way, with metadata that
        /// holds only the default value.
        /// </summary>
        public static readonly DependencyProperty ShowRestartRequiredProperty = DependencyProperty.Register("ShowRestartRequired", typeof(bool), typeof(FileInfoView), new PropertyMetadata(false));

        public bool UseShortFileName
        {
            get => (bool)GetValue(UseShortFileNameProperty);
            set => SetValue(UseShortFileNameProperty, value);
        }

        public bool ShowFileName
        {
            get => (bool)GetValue(ShowFileNameProperty);
            set => SetValue(ShowFileNameProperty, value);
        }

        public bool ShowRestartRequired
        {
            get => (bool)GetValue(ShowRestartRequiredProperty);
            set => SetValue(ShowRestartRequiredProperty, value);
        }
    }
}
