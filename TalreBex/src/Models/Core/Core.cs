/*
 * Builds the running core of the instrument. The constructor stores the startup parameters and
 * configuration view model, then Initialize does the following in order: it creates the high
 * vacuum process, the uptime publisher and the clear-error command; it applies the autostart
 * setting; it drives every output to idle; and it starts the base timer. Each timer tick then
 * refreshes uptime, sends the link-active signal and updates the high vacuum states. Disposal
 * releases the uptime publisher and configuration view model once, then hands on to the base
 * class.
 */
using System;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Common.Utils;
using Belrador.MVVM.Commands;
using TalreBex.Infrastructure.Enums;
using TalreBex.Models.Instruments;
using TalreBex.Modules.HiVacOnOff.Process;
using Prism.Events;
using Belrador.Common.Utils.Validation;
using TalreBex.Properties;
using Belrador.Common.Modules.Logging.Publishers;
using TalreBex.Startup;
using TalreBex.Modules.Configuration.ViewModels;
using Belrador.Common.Modules.SplashScreen;

namespace TalreBex.Models.Core
{
    internal sealed class Core : CoreBase
    {
        #region Private Fields

        private ApplicationUpTimePublisher _ApplicationUpTimePub;

        /// <summary>
        /// Created in InitializeProcesses before the autostart switch runs, because that switch
        /// executes this process's start command.
        /// </summary>
        internal HiVacOnOffProcess _HiVacOnOffProcess;

        private readonly I3100StartupParameters _StartupParameters;

        private bool _Disposed;

        #endregion Private Fields

        #region Properties

        public ConfigurationViewModel ConfigurationViewModel { get; }

        public BelradorCommand ClearErrorCommand { get; private set; }

        /// <summary>
        /// Read through the startup parameters on each access rather than stored in a field of its
        /// own.
        /// </summary>
        internal E3100Configuration E3100Configuration => _StartupParameters.E3100Configuration;

        #endregion

        #region Constructor

        internal Core(IEventAggregator eventAggregator, Instrument instrument, I3100StartupParameters startupParameters)
            : base(eventAggregator, instrument)
        {
            _StartupParameters = startupParameters;
            ConfigurationViewModel = startupParameters.Configuration;
            Initialize();
        }

        #endregion Constructor

        #region Initialization Methods

        private void Initialize()
        {
            // Processes come first because the autostart switch below calls into
            // _HiVacOnOffProcess, which would still be null otherwise.
            InitializeProcesses();
            _ApplicationUpTimePub = new ApplicationUpTimePublisher(EventAggregator, DateTime.Now);
            ClearErrorCommand = new BelradorCommand(ClearErrorExecute);

            // AlwaysOn starts with argument 1 and AlwaysOff with argument 0. Any other setting
            // leaves the high vacuum process untouched.
            switch (ConfigurationViewModel.AutostartStatus)
            {
                case Autostart.AlwaysOn:
                    _HiVacOnOffProcess.StartCommand.Execute(1);
                    break;
                case Autostart.AlwaysOff:
                    _HiVacOnOffProcess.StartCommand.Execute(0);
                    break;
            }
            // Outputs go to idle after any autostart command and before the timer starts, so the
            // first tick sees valves, LEDs, ovens and fans turned off.
            SetIdleSetpoints();
            ConfigureTimer();

            StartTimer();
        }

        private void InitializeProcesses()
        {
            _HiVacOnOffProcess = new HiVacOnOffProcess(EventAggregator, this);
        }

        #endregion

        #region Inherited Methods

        protected override void Tick()
        {
            _ApplicationUpTimePub.UpdateUpTime();
            SendLinkActive();
            HiVacController.UpdateHiVacStates();
        }
        
        private void ConfigureTimer()
        {
            // Turns off the base timer's timeout handling for this core.
            IsTimeOutEnabled = false;
        }

        private void ClearErrorExecute(object obj) => ClearError();

        protected override void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls release the owned publisher and view model
            // only once, while the base class is still called every time.
            if (!_Disposed)
            {
                if (disposing)
                {
                    _ApplicationUpTimePub?.Dispose();

                    ConfigurationViewModel?.Dispose();
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
