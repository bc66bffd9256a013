using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using TalreBex.Constants;
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Directories;
using TalreBex.Modules.LeakCheck.Models;

namespace TalreBex.Modules.LeakCheck.ViewModels
{
    /// <summary>
    ///     Represents a leak check file. The LeakCheck tab edits this instance and the leak check
    ///     process runs a snapshot of it.
    /// </summary>
    public class LeakCheckViewModel : IOViewModelBase<LeakCheckModel>, IFileViewModel<LeakCheckModel>
    {
        #region Fields

        private LeakCheckModel _Model;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes an instance of the <see cref="LeakCheckViewModel" /> class.
        /// </summary>
        public LeakCheckViewModel()
            : base()
        {
            // Under the designer no model is created, so Model stays null.
            if (IsDesignTime) { return; }

            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     The <see cref="double" /> value representing the high vacuum target in mTorr.
        /// </summary>
        [Range((double)LeakCheckConstants.HIGH_VAC_TARGET_MIN, (double)LeakCheckConstants.HIGH_VAC_TARGET_MAX)]
        public double HighVacTarget
        {
            get => Model.HighVacTarget;
            set => Model.HighVacTarget = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the vacuum hold duration in minutes.
        /// </summary>
        [Range(LeakCheckConstants.HOLD_VACUUM_DURATION_MIN, LeakCheckConstants.HOLD_VACUUM_DURATION_MAX)]
        public double HoldVacuumDuration
        {
            get => Model.HoldVacuumDuration;
            set => Model.HoldVacuumDuration = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the allowed drift in mTorr.
        /// </summary>
        [Range((double)LeakCheckConstants.MTORR_DRIFT_MIN, (double)LeakCheckConstants.MTORR_DRIFT_MAX)]
        public double MTorrDrift
        {
            get => Model.MTorrDrift;
            set => Model.MTorrDrift = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the rough pump target in psia.
        /// </summary>
        [Range(LeakCheckConstants.ROUGH_PUMP_TARGET_MIN, LeakCheckConstants.ROUGH_PUMP_TARGET_MAX)]
        public double RoughPumpTarget
        {
            get => Model.RoughPumpTarget;
            set => Model.RoughPumpTarget = value;
        }

        /// <summary>
        ///     <see cref="LeakCheckModel" /> representing the underlying model.
        /// </summary>
        protected override LeakCheckModel Model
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
        ///     Creates a model only if none exists, then sets its default values.
        /// </summary>
        protected override void SetModelDefaultValues()
        {
            if (Model == null)
            {
                Model = new LeakCheckModel();
            }

            Model.SetDefaultValues();
        }

        /// <summary>
        ///     Returns a shallow copy of the current underlying model.
        /// </summary>
        /// <returns>
        ///     A shallow copy of underlying model.
        /// </returns>
        public LeakCheckModel ShallowCloneOfUnderLyingModel()
        {
            return Model.ShallowClone();
        }

        private void Initialize()
        {
            // Leak check files are kept beside the cleaning methods. The model is assigned through
            // the property so that Model_PropertyChanged is attached.
            DefaultExtension = FileExtensions.LEAKCHECK;
            DefaultSelectedExportFormat = FileExtensions.LEAKCHECK;
            DefaultFolder = Paths.Current.Methods;
            Model = new LeakCheckModel();
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any model change marks the file unsaved and clears the saved time, then the same
            // name is validated and re-raised.
            RequireSave = true;
            FileSavedAt = string.Empty;
            ValidateProperty(e.PropertyName);
            RaisePropertyChanged(e.PropertyName);
        }

        #endregion
    }
}
