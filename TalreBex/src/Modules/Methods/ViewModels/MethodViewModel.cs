using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using TalreBex.Constants;
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Directories;
using TalreBex.Modules.Methods.Models;

namespace TalreBex.Modules.Methods.ViewModels
{
    /// <summary>
    ///     Represents a cleaning method file, edited on the METHOD tab and run by cleaning.
    /// </summary>
    public class MethodViewModel : IOViewModelBase<MethodModel>, IFileViewModel<MethodModel>, IMethodModel
    {
        #region Fields

        private MethodModel _Model;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes an instance of the <see cref="MethodViewModel" /> class.
        /// </summary>
        public MethodViewModel()
            : base()
        {
            // Under the designer no model is created, so Model stays null.
            if (IsDesignTime) { return; }

            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     The <see cref="bool" /> representing whether high vacuum keeps cycling after the final
        ///     evacuation until the run is stopped.
        /// </summary>
        public bool CycleIsolationAndEvacuation
        {
            get => Model.CycleIsolationAndEvacuation;
            set => Model.CycleIsolationAndEvacuation = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the diluent hold time in minutes.
        /// </summary>
        public double DiluentHoldTime
        {
            get => Model.DiluentHoldTime;
            set => Model.DiluentHoldTime = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the diluent target in psia.
        /// </summary>
        [Range(MethodConstants.DILUENT_TARGET_MIN, MethodConstants.DILUENT_TARGET_MAX)]
        public double DiluentPressure
        {
            get => Model.DiluentPressure;
            set => Model.DiluentPressure = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the final high vacuum target in mTorr.
        /// </summary>
        [Range((double)MethodConstants.HIGH_VAC_TARGET_MIN, (double)MethodConstants.HIGH_VAC_TARGET_MAX)]
        public double FinalHighVacPressure
        {
            get => Model.FinalHighVacPressure;
            set => Model.FinalHighVacPressure = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the final rough pump target in psia.
        /// </summary>
        [Range(MethodConstants.ROUGH_PUMP_TARGET_MIN, MethodConstants.ROUGH_PUMP_TARGET_MAX)]
        public double FinalRoughPumpPressure
        {
            get => Model.FinalRoughPumpPressure;
            set => Model.FinalRoughPumpPressure = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the final vacuum hold time in minutes.
        /// </summary>
        public double FinalVacuumHoldTime
        {
            get => Model.FinalVacuumHoldTime;
            set => Model.FinalVacuumHoldTime = value;
        }

        /// <summary>
        ///     The <see cref="int" /> value representing the number of heated cycles.
        /// </summary>
        [CustomValidation(typeof(MethodViewModel), nameof(ValidateTotalCycles))]
        public int HeatedCycles
        {
            get => Model.HeatedCycles;
            set => Model.HeatedCycles = value;
        }

        /// <summary>
        ///     The <see cref="int" /> value representing the oven setpoint of the heated cycles.
        /// </summary>
        [Range(MethodConstants.OVEN_SETPOINT_MIN, MethodConstants.OVEN_SETPOINT_MAX)]
        public int HeaterSetPoint
        {
            get => Model.HeaterSetPoint;
            set => Model.HeaterSetPoint = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the high vacuum target in mTorr.
        /// </summary>
        [Range((double)MethodConstants.HIGH_VAC_TARGET_MIN, (double)MethodConstants.HIGH_VAC_TARGET_MAX)]
        public double HighVacPressure
        {
            get => Model.HighVacPressure;
            set => Model.HighVacPressure = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the minutes the ovens may take to reach
        ///     their setpoint.
        /// </summary>
        public double PreheatTimeOutMins
        {
            get => Model.PreheatTimeOutMins;
            set => Model.PreheatTimeOutMins = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the rough pump target in psia.
        /// </summary>
        [Range(MethodConstants.ROUGH_PUMP_TARGET_MIN, MethodConstants.ROUGH_PUMP_TARGET_MAX)]
        public double RoughPumpPressure
        {
            get => Model.RoughPumpPressure;
            set => Model.RoughPumpPressure = value;
        }

        /// <summary>
        ///     The <see cref="int" /> value representing the number of unheated cycles.
        /// </summary>
        [CustomValidation(typeof(MethodViewModel), nameof(ValidateTotalCycles))]
        public int UnheatedCycles
        {
            get => Model.UnheatedCycles;
            set => Model.UnheatedCycles = value;
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the vacuum hold time in minutes.
        /// </summary>
        public double VacuumHoldTime
        {
            get => Model.VacuumHoldTime;
            set => Model.VacuumHoldTime = value;
        }

        /// <summary>
        ///     <see cref="MethodModel" /> representing the underlying model.
        /// </summary>
        protected override MethodModel Model
        {
            get { return _Model; }
            set
            {
                if (_Model != null) { _Model.PropertyChanged -= Model_PropertyChanged; }
                _Model = value;
                if (_Model != null) { _Model.PropertyChanged += Model_PropertyChanged; }
            }
        }

        #endregion

        #region Method(s)

        /// <summary>
        ///     A method needs at least <see cref="MethodConstants.TOTAL_CYCLES_MIN" /> cycle, heated
        ///     and unheated together.
        /// </summary>
        public static ValidationResult ValidateTotalCycles(int value, ValidationContext context)
        {
            var method = (MethodViewModel)context.ObjectInstance;
            var otherCycles = context.MemberName == nameof(HeatedCycles) ? method.UnheatedCycles : method.HeatedCycles;
            if (value + otherCycles < MethodConstants.TOTAL_CYCLES_MIN)
            {
                return new ValidationResult($"Heated and unheated cycles must total at least {MethodConstants.TOTAL_CYCLES_MIN}.");
            }
            return ValidationResult.Success;
        }

        /// <summary>
        ///     Creates a model only if none exists, then sets its default values.
        /// </summary>
        protected override void SetModelDefaultValues()
        {
            if (Model == null)
            {
                Model = new MethodModel();
            }

            Model.SetDefaultValues();
        }

        /// <summary>
        ///     Returns a shallow copy of the current underlying model.
        /// </summary>
        /// <returns>
        ///     A shallow copy of underlying model.
        /// </returns>
        public MethodModel ShallowCloneOfUnderLyingModel()
        {
            return Model.ShallowClone();
        }

        private void Initialize()
        {
            DefaultExtension = FileExtensions.METHOD;
            DefaultSelectedExportFormat = FileExtensions.METHOD;
            DefaultFolder = Paths.Current.Methods;
            Model = new MethodModel();
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RequireSave = true;
            FileSavedAt = string.Empty;
            ValidateProperty(e.PropertyName);
            // The cycle rule spans both counts, so a change to one revalidates the other.
            if (e.PropertyName == nameof(HeatedCycles)) { ValidateProperty(nameof(UnheatedCycles)); }
            if (e.PropertyName == nameof(UnheatedCycles)) { ValidateProperty(nameof(HeatedCycles)); }
            RaisePropertyChanged(e.PropertyName);
        }

        #endregion
    }
}
