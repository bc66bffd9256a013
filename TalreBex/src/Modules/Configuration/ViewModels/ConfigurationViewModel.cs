using System.ComponentModel.DataAnnotations;
using Belrador.MVVM.Models;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Directories;
using TalreBex.Modules.Configuration.Models;
using System.ComponentModel;

namespace TalreBex.Modules.Configuration.ViewModels
{
    /// <summary>
    ///     Represents instrument configuration.
    /// </summary>
    public class ConfigurationViewModel : IOViewModelBase<ConfigurationModel>, IConfigurationModel, IFileViewModel<ConfigurationModel>
    {
        #region Fields

        private ConfigurationModel _Model;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes an instance of the <see cref="ConfigurationViewModel" /> class.
        /// </summary>
        public ConfigurationViewModel()
            : base()
        {
            // Under the designer the model holds design time values.
            if (IsDesignTime) { InitializeForDesignTime(); return; }


            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Runs after a file is loaded and raises thresholds that were loaded too low. For example,
        /// off 0 and on 0 become 50 and 150, and off 120 with on 110 makes on 220.
        /// </summary>
        protected override void OnFileLoaded()
        {
            // Prevent the values from falling below the ranges in CBII
            if (HighVacOffMTorr <= ValidationConstants.HIGH_VAC_OFF_MIN)
            {
                HighVacOffMTorr = ValidationConstants.HIGH_VAC_OFF_MIN;
            }

            // On must be strictly greater than off, so equal values also trigger the reset. Values
            // above the Range upper bounds are kept as loaded: off 250 with on 200 gives on 350.
            if (HighVacOnMTorr <= HighVacOffMTorr)
            {
                HighVacOnMTorr = HighVacOffMTorr + 100; // resolves to a default of 150
            }
        }

        /// <summary>
        ///     The <see cref="Infrastructure.Enums.E3100Configuration" /> value representing the 3100 configuration type.
        /// </summary>
        public E3100Configuration E3100Configuration
        {
            // Every pass-through property writes to the model. Change notification reaches the
            // view through Model_PropertyChanged, so Model must not be null.
            get => Model.E3100Configuration;
            set => Model.E3100Configuration = value;
        }

        /// <summary>
        ///     The <see cref="AuxConfiguration" /> value representing the Aux 1 channel.
        /// </summary>
        public AuxConfiguration Aux1Configuration
        {
            get => Model.Aux1Configuration;
            set => Model.Aux1Configuration = value;
        }

        /// <summary>
        ///     The <see cref="AuxConfiguration" /> value representing the Aux 2 channel.
        /// </summary>
        public AuxConfiguration Aux2Configuration
        {
            get => Model.Aux2Configuration;
            set => Model.Aux2Configuration = value;
        }

        /// <summary>
        ///     The <see cref="string" /> representing the instrument Id.
        /// </summary>
        public string InstrumentId
        {
            get => Model.InstrumentId;
            set => Model.InstrumentId = value;
        }

        /// <summary>
        ///     The <see cref="bool" /> representing whether a AUX 1 channel is configured.
        /// </summary>
        public bool IsAux1Enabled
        {
            get => Model.IsAux1Enabled;
            set => Model.IsAux1Enabled = value;
        }

        /// <summary>
        ///     The <see cref="bool" /> representing whether a AUX 2 channel is configured.
        /// </summary>
        public bool IsAux2Enabled
        {
            get => Model.IsAux2Enabled;
            set => Model.IsAux2Enabled = value;
        }

        /// <summary>
        ///     The <see cref="bool" /> representing whether the HiVac autoStart should be enabled.
        /// </summary>
        public bool IsHighVacAutoStartEnabled
        {
            get => Model.IsHighVacAutoStartEnabled;
            set => Model.IsHighVacAutoStartEnabled = value;
        }

        /// <summary>
        ///     The <see cref="Infrastructure.Enums.Autostart" /> representing the current autostart mode.
        /// </summary>
        public Autostart AutostartStatus
        {
            get => Model.AutostartStatus;
            set => Model.AutostartStatus = value;
        }

        /// <summary>
        ///     The <see cref="bool" /> representing whether the oven should remain on after the run.
        /// </summary>
        public bool IsKeepOvenOnAfterRunEnabled
        {
            get => Model.IsKeepOvenOnAfterRunEnabled;
            set => Model.IsKeepOvenOnAfterRunEnabled = value;
        }

        /// <summary>
        ///     The <see cref="bool" /> representing whether play noticiation sound is enabled
        /// when data collection is done.
        /// </summary>
        public bool IsPlayNotificationSoundEnabled
        {
            get => Model.IsPlayNotificationSoundEnabled;
            set => Model.IsPlayNotificationSoundEnabled = value;
        }
        
        /// <summary>
        ///     The <see cref="MaxLowRPMDuration" /> value representing the max low rpm duration.
        /// </summary>
        public MaxLowRPMDuration MaxLowRPMDuration
        {
            get => Model.MaxLowRPMDuration;
            set => Model.MaxLowRPMDuration = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the max mTorr drift during isolation.
        /// </summary>
        public double MaxMTorrDriftDuringIsolation
        {
            get => Model.MaxMTorrDriftDuringIsolation;
            set => Model.MaxMTorrDriftDuringIsolation = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the HighVac off run-start threshold.
        /// </summary>
        [Range(ValidationConstants.HIGH_VAC_OFF_MIN, ValidationConstants.HIGH_VAC_OFF_MAX)]
        public double HighVacOffMTorr
        {
            get => Model.HighVacOffMTorr;
            set => Model.HighVacOffMTorr = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the HighVac on run-start threshold.
        /// </summary>
        [Range(ValidationConstants.HIGH_VAC_ON_MIN, ValidationConstants.HIGH_VAC_ON_MAX)]
        public double HighVacOnMTorr
        {
            get => Model.HighVacOnMTorr;
            set => Model.HighVacOnMTorr = value;
        }

        /// <summary>
        ///     <see cref="ConfigurationModel" /> representing the underlying model.
        /// </summary>
        protected override ConfigurationModel Model
        {
            get { return _Model; }
            set
            {
                // Detaching from the old model first keeps a replaced model from marking this view
                // model as unsaved.
                if (_Model != null) { _Model.PropertyChanged -= Model_PropertyChanged; }
                _Model = value;
                if (_Model != null) { _Model.PropertyChanged += Model_PropertyChanged; }
            }
        }

        #endregion

        #region Method(s)

        /// <summary>
        /// Creates a model only if none exists. SetDefaultValues then overwrites only the
        /// properties it sets, and every other property keeps its value.
        /// </summary>
        protected override void SetModelDefaultValues()
        {
            if (Model == null)
            {
                Model = new ConfigurationModel();
            }


            Model.SetDefaultValues();
        }

        /// <summary>
        ///     Returns a shallow copy of the current underlying model.
        /// </summary>
        /// <returns>
        ///     A shallow copy of underlying model.
        /// </returns>
        public ConfigurationModel ShallowCloneOfUnderLyingModel()
        {
            // MemberwiseClone also copies the PropertyChanged delegate, so changes made on the
            // copy notify this view model's handler.
            return Model.ShallowClone();
        }

        private void Initialize()
        {

            // The model is assigned through the property so that Model_PropertyChanged is
            // attached.
            DefaultExtension = FileExtensions.CONFIGURATION;
            DefaultSelectedExportFormat = FileExtensions.CONFIGURATION;
            DefaultFolder = Paths.Current.Configuration;
            Model = new ConfigurationModel();
        }

        /// <summary>
        /// Supplies properties with temporary design time values.
        /// </summary>
        private void InitializeForDesignTime()
        {
            // The field is set directly, so no handler is attached and the design values below do
            // not mark the file as needing a save.
            _Model = new ConfigurationModel();

            DefaultExtension = FileExtensions.CONFIGURATION;
            DefaultSelectedExportFormat = FileExtensions.CONFIGURATION;
            DefaultFolder = Paths.Current.Configuration;
            InstrumentId = "Design Time";
            Aux1Configuration = AuxConfiguration.E3108Fan;
            Aux2Configuration = AuxConfiguration.E3112Oven;
            IsHighVacAutoStartEnabled = true;
            IsKeepOvenOnAfterRunEnabled = true;
            IsPlayNotificationSoundEnabled = false;
            MaxLowRPMDuration = MaxLowRPMDuration.Never;
            MaxMTorrDriftDuringIsolation = 999;
            E3100Configuration = E3100Configuration.E3100D;
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any model change marks the file unsaved and clears the saved time. The same name is
            // then validated and re-raised, which relies on view model properties matching model
            // property names.
            RequireSave = true;
            FileSavedAt = string.Empty;
            ValidateProperty(e.PropertyName);
            RaisePropertyChanged(e.PropertyName);
        }

        #endregion
    }
}
