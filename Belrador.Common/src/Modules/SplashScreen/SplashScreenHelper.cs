using System;
using System.Threading;

namespace Belrador.Common.Modules.SplashScreen
{
    /// <summary>
    /// Talks to the splash window, which lives on its own dispatcher thread: every call but
    /// <see cref="Show"/> is passed to that thread. Calls made while no splash exists do nothing.
    /// Only the methods that reach the window name WPF types, so start-up code calling
    /// <see cref="ShowStartUpStatus"/> also runs where WPF is absent.
    /// </summary>
    public static class SplashScreenHelper
    {
        #region Private Fields

        /// <summary>
        /// Held as object, so this class loads without WPF.
        /// </summary>
        private static object _SplashScreen;

        #endregion Private Fields

        #region Properties

        /// <summary>
        /// Set on the splash thread, before <see cref="Show"/>.
        /// </summary>
        public static SplashScreenView SplashScreen
        {
            get => (SplashScreenView)_SplashScreen;
            set => _SplashScreen = value;
        }

        /// <summary>
        /// Set once the splash has been drawn. Created at once, so a waiter never sees null.
        /// </summary>
        public static EventWaitHandle IsSplashScreenShown { get; } = new ManualResetEvent(false);

        /// <summary>
        /// Set once the splash has closed.
        /// </summary>
        public static EventWaitHandle IsSplashScreenClosed { get; } = new ManualResetEvent(false);

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Shows <see cref="SplashScreen"/>; call on the splash's own thread.
        /// </summary>
        /// <param name="title">The title shown in the window.</param>
        /// <param name="showWindowControls">Whether the Close button is shown from the start.</param>
        public static void Show(string title, bool showWindowControls)
        {
            var view = SplashScreen;
            view.SetTitle(title);
            view.SetWindowControlsVisible(showWindowControls);
            view.ContentRendered += (s, e) => SetHandle(IsSplashScreenShown);
            view.Closed += (s, e) => SetHandle(IsSplashScreenClosed);
            view.Show();
        }

        public static void ShowStartUpStatus(string status)
        {
            if (_SplashScreen == null) { return; }
            InvokeOnSplash(() => SplashScreen.SetStatus(status));
        }

        /// <summary>
        /// Shows the Close button, so the splash can be read and closed after a start-up error.
        /// </summary>
        public static void ShowWindowControls()
        {
            if (_SplashScreen == null) { return; }
            InvokeOnSplash(() => SplashScreen.SetWindowControlsVisible(true));
        }

        public static void SetIsTopmostWindow(bool isTopmost)
        {
            if (_SplashScreen == null) { return; }
            InvokeOnSplash(() => SplashScreen.Topmost = isTopmost);
        }

        public static void Close()
        {
            if (_SplashScreen == null) { return; }
            InvokeOnSplash(() => SplashScreen.Close());
        }

        #endregion Public Methods

        #region Private Methods

        private static void InvokeOnSplash(Action action) => SplashScreen.Dispatcher.BeginInvoke(action);

        /// <summary>
        /// The waiters dispose the handles when done, so a late set is ignored.
        /// </summary>
        private static void SetHandle(EventWaitHandle handle)
        {
            try
            {
                handle.Set();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        #endregion Private Methods
    }
}
