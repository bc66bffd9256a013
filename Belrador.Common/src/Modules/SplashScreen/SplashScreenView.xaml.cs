using System.Windows;

namespace Belrador.Common.Modules.SplashScreen
{
    /// <summary>
    /// Start-up window: a title, the current start-up status and, after an error, a Close button.
    /// Driven through <see cref="SplashScreenHelper"/> on its own dispatcher thread.
    /// </summary>
    public partial class SplashScreenView : Window
    {
        public SplashScreenView()
        {
            InitializeComponent();
        }

        internal void SetTitle(string title)
        {
            Title = title;
            TitleText.Text = title;
        }

        internal void SetStatus(string status) => StatusText.Text = status;

        internal void SetWindowControlsVisible(bool isVisible) => WindowControls.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;

        private void CloseButton_Click(object sender, RoutedEventArgs e) => Close();
    }
}
