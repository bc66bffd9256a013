using System;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Enums;
using Prism.Mvvm;

namespace TalreBex.Modules.Configuration.Models
{
    /// <summary>
    /// Represents instrument configuration.
    /// </summary>
    [Serializable]
    public class ConfigurationModel : BindableBase, IConfigurationModel, IFileModel<ConfigurationModel>, IShallowCloneable<ConfigurationModel>
    {
        #region Fields

        private E3100Configuration _E3100Configuration;
        private AuxConfiguration _Aux1Configuration;
        private AuxConfiguration _Aux2Configuration;
        private Autostart _AutostartStatus;
        private string _InstrumentId;
        private bool _IsAux1Enabled;
        private bool _IsAux2Enabled;
        private bool _IsHighVacAutoStartEnabled;
        private bool _IsKeepOvenOnAfterRunEnabled;
        private bool _IsPlayNotificationSoundEnabled;
        private MaxLowRPMDuration _MaxLowRPMDuration;
        private double _MaxMTorrDriftDuringIsolation;
        private double _HighVacOffMTorr;
        private double _HighVacOnMTorr;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes an instance of the <see cref="ConfigurationModel" /> class.
        /// </summary>
        public ConfigurationModel()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     The <see cref="E3100Configuration" /> value representing the 3100 configuration type.
        /// </summary>
        public E3100Configuration E3100Configuration
        {
            get => _E3100Configuration;
            // SetProperty raises PropertyChanged only when the value actually changes, so writing
            // an equal value does not mark the configuration unsaved.
            set => SetProperty(ref _E3100Configuration, value);
        }

        /// <summary>
        ///     The <see cref="AuxConfiguration" /> value representing the Aux 1 channel.
        /// </summary>
        public AuxConfiguration Aux1Configuration
        {
            get => _Aux1Configuration;
            set => SetProperty(ref _Aux1Configuration, value);
        }

        /// <summary>
        ///     The <see cref="AuxConfiguration" /> value representing the Aux 2 channel.
        /// </summary>
        public AuxConfiguration Aux2Configuration
        {
            get => _Aux2Configuration;
            set => SetProperty(ref _Aux2Configuration, value);
        }

        /// <summary>
        ///     The <see cref="Autostart" /> representing the current autostart mode.
        /// </summary>
        public Autostart AutostartStatus
        {
            get => _AutostartStatus;
            set => SetProperty(ref _AutostartStatus, value);
        }

        /// <summary>
        ///     The <see cref="string" /> representing the instrument Id.
        /// </summary>
        public string InstrumentId
        {
            get => _InstrumentId;
            set => SetProperty(ref _InstrumentId, value);
        }

        /// <summary>
        ///     The <see cref="bool" /> representing whether a AUX 1 channel is configured.
        /// </summary>
        public bool IsAux1Enabled
        {
            get => _IsAux1Enabled;
            set => SetProperty(ref _IsAux1Enabled, value);
        }

        /// <summary>
        ///     The <see cref="bool" /> representing whether a AUX 2 channel is configured.
        /// </summary>
        public bool IsAux2Enabled
        {
            get => _IsAux2Enabled;
            set => SetProperty(ref _IsAux2Enabled, value);
        }

        /// <summary>
        ///     The <see cref="bool" /> representing whether the HiVac autoStart should be enabled.
        /// </summary>
        public bool IsHighVacAutoStartEnabled
        {
            get => _IsHighVacAutoStartEnabled;
            set => SetProperty(ref _IsHighVacAutoStartEnabled, value);
        }

        /// <summary>
        ///     The <see cref="bool" /> representing whether the oven should remain on after the run.
        /// </summary>
        public bool IsKeepOvenOnAfterRunEnabled
        {
            get => _IsKeepOvenOnAfterRunEnabled;
            set => SetProperty(ref _IsKeepOvenOnAfterRunEnabled, value);
        }
        
        /// <summary>
        ///     The <see cref="bool" /> representing whether play noticiation sound is enabled
        /// when data collection is done.
        /// </summary>
        public bool IsPlayNotificationSoundEnabled
        {
            get => _IsPlayNotificationSoundEnabled;
            set => SetProperty(ref _IsPlayNotificationSoundEnabled, value);
        }

        /// <summary>
        ///     The <see cref="MaxLowRPMDuration" /> value representing the max low rpm duration.
        /// </summary>
        public MaxLowRPMDuration MaxLowRPMDuration
        {
            get => _MaxLowRPMDuration;
            set => SetProperty(ref _MaxLowRPMDuration, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the max mTorr drift during isolation.
        /// </summary>
        public double MaxMTorrDriftDuringIsolation
        {
            get => _MaxMTorrDriftDuringIsolation;
            set => SetProperty(ref _MaxMTorrDriftDuringIsolation, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the HighVac off run-start threshold.
        ///     <remarks>
        ///         <para>Range: 50 - 140</para>
        ///     </remarks>
        /// </summary>
        public double HighVacOffMTorr
        {
            get => _HighVacOffMTorr;
            set => SetProperty(ref _HighVacOffMTorr, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the HighVac on run-start threshold.
        ///     <remarks>
        ///         <para>Range: 150 - 300</para>
        ///     </remarks>
        /// </summary>
        public double HighVacOnMTorr
        {
            get => _HighVacOnMTorr;
            set => SetProperty(ref _HighVacOnMTorr, value);
        }

        #endregion

        #region Method(s)

        /// <summary>
        ///     Sets the properties to their default values.
        /// </summary>
        public void SetDefaultValues()
        {
            // The aux settings, E3100Configuration, MaxLowRPMDuration and the auto-start and
            // keep-oven flags are not reset and keep their current values.
            InstrumentId = "Default";
            MaxMTorrDriftDuringIsolation = 100;
            AutostartStatus = Autostart.AlwaysOff;
            IsPlayNotificationSoundEnabled = false;
            // 50 and 150 are the lower bounds of the view model's Range attributes and the values
            // OnFileLoaded produces from a zero-valued file.
            HighVacOffMTorr = ValidationConstants.HIGH_VAC_OFF_MIN;
            HighVacOnMTorr = ValidationConstants.HIGH_VAC_ON_MIN;
        }

        /// <summary>
        ///     Returns a new <see cref="ConfigurationModel" /> that is a shallow copy of the current instance.
        /// </summary>
        /// <returns>
        ///     A new <see cref="ConfigurationModel" /> that is a shallow copy of the current instance.
        /// </returns>
        public ConfigurationModel ShallowClone()
        {
            // Every field is a value type or a string, so the copy's settings are independent. The
            // event handler list is shared, however, so the copy notifies the same subscribers.
            return (ConfigurationModel)MemberwiseClone();
        }

        #endregion
    }
}
