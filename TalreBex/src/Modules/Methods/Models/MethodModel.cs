using System;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Prism.Mvvm;

namespace TalreBex.Modules.Methods.Models
{
    /// <summary>
    /// Represents a cleaning method, saved as a *.3100.Method file.
    /// </summary>
    [Serializable]
    public class MethodModel : BindableBase, IMethodModel, IFileModel<MethodModel>, IShallowCloneable<MethodModel>
    {
        #region Fields

        private bool _CycleIsolationAndEvacuation;
        private double _DiluentHoldTime;
        private double _DiluentPressure;
        private double _FinalHighVacPressure;
        private double _FinalRoughPumpPressure;
        private double _FinalVacuumHoldTime;
        private int _HeatedCycles;
        private int _HeaterSetPoint;
        private double _HighVacPressure;
        private double _PreheatTimeOutMins;
        private double _RoughPumpPressure;
        private int _UnheatedCycles;
        private double _VacuumHoldTime;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes an instance of the <see cref="MethodModel" /> class.
        /// </summary>
        public MethodModel()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     The <see cref="bool" /> representing whether high vacuum keeps cycling after the final
        ///     evacuation until the run is stopped.
        /// </summary>
        public bool CycleIsolationAndEvacuation
        {
            get => _CycleIsolationAndEvacuation;
            set => SetProperty(ref _CycleIsolationAndEvacuation, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the diluent hold time in minutes.
        /// </summary>
        public double DiluentHoldTime
        {
            get => _DiluentHoldTime;
            set => SetProperty(ref _DiluentHoldTime, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the diluent target in psia; zero or less
        ///     skips the diluent fill.
        ///     <remarks>
        ///         <para>Range: 0 - 50</para>
        ///     </remarks>
        /// </summary>
        public double DiluentPressure
        {
            get => _DiluentPressure;
            set => SetProperty(ref _DiluentPressure, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the final high vacuum target in mTorr;
        ///     2000 skips the final high vacuum.
        ///     <remarks>
        ///         <para>Range: 0 - 2000</para>
        ///     </remarks>
        /// </summary>
        public double FinalHighVacPressure
        {
            get => _FinalHighVacPressure;
            set => SetProperty(ref _FinalHighVacPressure, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the final rough pump target in psia.
        ///     <remarks>
        ///         <para>Range: 0 - 3</para>
        ///     </remarks>
        /// </summary>
        public double FinalRoughPumpPressure
        {
            get => _FinalRoughPumpPressure;
            set => SetProperty(ref _FinalRoughPumpPressure, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the final vacuum hold time in minutes.
        /// </summary>
        public double FinalVacuumHoldTime
        {
            get => _FinalVacuumHoldTime;
            set => SetProperty(ref _FinalVacuumHoldTime, value);
        }

        /// <summary>
        ///     The <see cref="int" /> value representing the number of heated cycles.
        /// </summary>
        public int HeatedCycles
        {
            get => _HeatedCycles;
            set => SetProperty(ref _HeatedCycles, value);
        }

        /// <summary>
        ///     The <see cref="int" /> value representing the oven setpoint of the heated cycles.
        ///     <remarks>
        ///         <para>Range: 0 - 155</para>
        ///     </remarks>
        /// </summary>
        public int HeaterSetPoint
        {
            get => _HeaterSetPoint;
            set => SetProperty(ref _HeaterSetPoint, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the high vacuum target in mTorr; 2000
        ///     skips the high vacuum of each cycle.
        ///     <remarks>
        ///         <para>Range: 0 - 2000</para>
        ///     </remarks>
        /// </summary>
        public double HighVacPressure
        {
            get => _HighVacPressure;
            set => SetProperty(ref _HighVacPressure, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the minutes the ovens may take to reach
        ///     their setpoint.
        /// </summary>
        public double PreheatTimeOutMins
        {
            get => _PreheatTimeOutMins;
            set => SetProperty(ref _PreheatTimeOutMins, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the rough pump target in psia.
        ///     <remarks>
        ///         <para>Range: 0 - 3</para>
        ///     </remarks>
        /// </summary>
        public double RoughPumpPressure
        {
            get => _RoughPumpPressure;
            set => SetProperty(ref _RoughPumpPressure, value);
        }

        /// <summary>
        ///     The <see cref="int" /> value representing the number of unheated cycles.
        /// </summary>
        public int UnheatedCycles
        {
            get => _UnheatedCycles;
            set => SetProperty(ref _UnheatedCycles, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the vacuum hold time in minutes.
        /// </summary>
        public double VacuumHoldTime
        {
            get => _VacuumHoldTime;
            set => SetProperty(ref _VacuumHoldTime, value);
        }

        #endregion

        #region Method(s)

        /// <summary>
        ///     Sets the properties to their default values, each inside its MethodConstants range.
        /// </summary>
        public void SetDefaultValues()
        {
            UnheatedCycles = 1;
            HeatedCycles = 3;
            HeaterSetPoint = 150;
            PreheatTimeOutMins = 60;
            RoughPumpPressure = 1;
            HighVacPressure = 100;
            VacuumHoldTime = 5;
            DiluentPressure = 15;
            DiluentHoldTime = 1;
            FinalRoughPumpPressure = 1;
            FinalHighVacPressure = 100;
            FinalVacuumHoldTime = 10;
            CycleIsolationAndEvacuation = false;
        }

        /// <summary>
        ///     Returns a new <see cref="MethodModel" /> that is a shallow copy of the current instance.
        /// </summary>
        /// <returns>
        ///     A new <see cref="MethodModel" /> that is a shallow copy of the current instance.
        /// </returns>
        public MethodModel ShallowClone()
        {
            return (MethodModel)MemberwiseClone();
        }

        #endregion
    }
}
