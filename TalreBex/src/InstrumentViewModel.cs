/*
 * Builds the main view model while a splash screen runs on its own thread. The constructor starts
 * the splash thread, waits for it to show, then runs Initialize. Initialize creates directories
 * and files, the instrument, the core and the navigation view models, all sharing the one
 * EventAggregator passed to the base class. Any exception in Initialize is caught and leaves the
 * splash open with window controls and the error text; otherwise the splash is closed. The main
 * window calls CleanUp while it is closing.
 */
using System;
using System.Threading;
using Belrador.Common.Modules.SplashScreen;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using TalreBex.Modules.Cleaning.Process.Steps;
using Belrador.Logging;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.StepStatus.Models;
using TalreBex.Infrastructure.Directories;
using TalreBex.Models.Core;
using TalreBex.Models.Instruments;
using TalreBex.Modules.ApplicationStatus.ViewModels;
using TalreBex.Modules.Navigation;
using TalreBex.Startup;
using Prism.Events;

namespace TalreBex
{
    public class InstrumentViewModel : BelradorViewModelBase
    {
        private Instrument _Instrument;
        private bool _IsStartUpError;

        /// <summary>
        /// Each instance gets a new EventAggregator, and every object built in Initialize receives
        /// this same aggregator through EventAggregator. In the designer the constructor stops at
        /// the IsDesignTime check, so no splash, files or instrument are created.
        /// </summary>
        public InstrumentViewModel() : base(new EventAggregator())
        {
            if (IsDesignTime) return;

            IsTestMode = TalreBex.Properties.Settings.Default.IsTestMode;

            StartSplashScreen();
            // Waits at most two minutes for the splash thread to signal that it is shown. On
            // timeout start-up continues anyway, and a null handle skips the wait.
            SplashScreenHelper.IsSplashScreenShown?.WaitOne(TimeSpan.FromMinutes(2));
            SplashScreenHelper.IsSplashScreenShown?.Dispose();

            Initialize();

            // After a failure the splash is not closed: it keeps the error text and gets its
            // window controls back. Every property not yet assigned when the exception was thrown
            // stays null.
            if (_IsStartUpError)
            {
                SplashScreenHelper.ShowWindowControls();
                return;
            }

            SplashScreenHelper.Close();
        }

        public bool IsTestMode { get; }

        public ApplicationStatusViewModel ApplicationStatusViewModel { get; private set; }
        /// <summary>
        /// Core's Clear Error, for the status bar.
        /// </summary>
        public BelradorCommand ClearErrorCommand { get; private set; }

        public LeftNavBarViewModel LeftNavBarViewModel { get; private set; }
        public TabControlViewModel TabControlViewModel { get; private set; }
        public TopNavBarViewModel TopNavBarViewModel { get; private set; }


        /// <summary>
        /// Steps run in dependency order: the instrument needs the start-up parameters, the core
        /// needs the instrument, and the navigation builder needs both. Its view models can only be
        /// read after Build.
        /// </summary>
        private void Initialize()
        {
            try
            {
                SplashScreenHelper.ShowStartUpStatus("Creating Directories...");
                Paths.Current.CreateDirectories();


                SplashScreenHelper.ShowStartUpStatus("Creating Files...");
                Files.Current.InstallUnicards();

                ApplicationStatusViewModel = new ApplicationStatusViewModel(EventAggregator);

                var startupParameters = E3100StartupParametersFactory.Create(EventAggregator, IsTestMode);
                _Instrument = new Instrument(startupParameters);

                SplashScreenHelper.ShowStartUpStatus("Building Navigation...");
                var core = new Core(EventAggregator, _Instrument, startupParameters);
                ClearErrorCommand = core.ClearErrorCommand;
                var navigationBuilder = new NavigationBuilder(EventAggregator, _Instrument, core);
                navigationBuilder.Build();


                SplashScreenHelper.ShowStartUpStatus("Loading Main Window...");
                TopNavBarViewModel = navigationBuilder.TopNavBarViewModel;
                TabControlViewModel = navigationBuilder.TabControlViewModel;
                LeftNavBarViewModel = navigationBuilder.LeftNavBarViewModel;


                LoadStepStatusPreview();

            }
            catch (Exception exception)
            {
                // The constructor reads this flag once Initialize returns. The error is also
                // written to the log folder given by Paths.Current.
                _IsStartUpError = true;
                SplashScreenHelper.SetIsTopmostWindow(true);
                SplashScreenHelper.ShowStartUpStatus(string.Format("Start up Error: {0}", exception.Message));
                DebugLog.WriteToLog(Paths.Current.Logs, exception, "");

            }

        }


        /// <summary>
        /// Publishes the cleaning step list on the shared aggregator, with 0 as the second
        /// argument, so subscribers receive the steps before any run starts.
        /// </summary>
        private void LoadStepStatusPreview()
        {
            var stepItems = CleaningStepItemFactory.Create();
            EventAggregator?.GetEvent<StepItemsAddedEvent>().Publish(new StepItemsAddedEventArgs(stepItems, 0));
        }

        /// <summary>
        /// WPF windows need an STA thread with a running dispatcher, so the splash gets its own
        /// thread, and Dispatcher.Run blocks there. The Closed handler runs on the splash thread,
        /// so CurrentDispatcher there is the splash dispatcher; shutting it down makes Run return
        /// and ends the thread. The thread is not marked as background, so it keeps the process
        /// alive while the splash is open.
        /// </summary>
        private void StartSplashScreen()
        {
            var version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            var splashScreenTitle = $"Belrador 3100D - {version}";

            var thread = new Thread(() =>
            {
                // Create the dispatcher for the current thread and set up the continuation
                SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.DispatcherSynchronizationContext(System.Windows.Threading.Dispatcher.CurrentDispatcher));

                SplashScreenHelper.SplashScreen = new SplashScreenView();
                SplashScreenHelper.SplashScreen.Closed += (s, e) => System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Background);
                SplashScreenHelper.Show(splashScreenTitle, false);
                System.Windows.Threading.Dispatcher.Run();
            });

            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        internal void CleanUp()
        {
            // Called while the main window is closing to return the instrument to idle setpoints;
            // after a start-up error there is no instrument.
            _Instrument?.SetIdleSetpoints();
        }
    }
}
