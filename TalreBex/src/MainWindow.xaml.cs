/*
 * Main window code-behind that titles the window with the entry assembly version and brings itself
 * to the front once the splash has closed. While closing, it returns the instrument to idle
 * through the view model.
 */
using System;
using System.Reflection;
using Belrador.Common.Modules.SplashScreen;
using TalreBex.Properties;
using System.Windows;
using System.Windows.Threading;
using Window = System.Windows.Window;

namespace TalreBex
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();

            var version = Assembly.GetEntryAssembly().GetName().Version;
            Title = $"Belrador 3100 - {version}";

            Loaded += MainWindow_Loaded;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MyInstrumentViewModel.CleanUp();
            // The window thread is held for one second after CleanUp before closing continues.
            System.Threading.Thread.Sleep(1000);
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so this runs on the first Loaded only. It waits up to ten seconds
            // for the splash-closed signal, then activates at ContextIdle, after pending render
            // and input work, so the main window takes the foreground.
            Loaded -= MainWindow_Loaded;
            SplashScreenHelper.IsSplashScreenClosed?.WaitOne(TimeSpan.FromSeconds(10));
            SplashScreenHelper.IsSplashScreenClosed?.Dispose();
            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new System.Action(() => Activate()));
            
        }
    }
}
