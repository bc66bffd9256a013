using System;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Prism.Mvvm;

namespace TalreBex.Modules.LeakCheck.Models
{
    /// <summary>
    /// Represents a leak check file.
    /// </summary>
    [Serializable]
    public class LeakCheckModel : BindableBase, IFileModel<LeakCheckModel>, IShallowCloneable<LeakCheckModel>
    {
        #region Fields

        private double _HighVacTarget;
        private double _HoldVacuumDuration;
        private double _MTorrDrift;
        private double _RoughPumpTarget;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes an instance of the <see cref="LeakCheckModel" /> class.
        /// </summary>
        public LeakCheckModel()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     The <see cref="double" /> value representing the high vacuum target in mTorr.
        ///     <remarks>
        ///         <para>Range: 0 - 2000</para>
        ///     </remarks>
        /// </summary>
        public double HighVacTarget
        {
            get => _HighVacTarget;
            set => SetProperty(ref _HighVacTarget, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the vacuum hold duration in minutes.
        ///     <remarks>
        ///         <para>Range: 0.2 - 999</para>
        ///     </remarks>
        /// </summary>
        public double HoldVacuumDuration
        {
            get => _HoldVacuumDuration;
            set => SetProperty(ref _HoldVacuumDuration, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the allowed drift in mTorr.
        ///     <remarks>
        ///         <para>Range: 1 - 2000</para>
        ///     </remarks>
        /// </summary>
        public double MTorrDrift
        {
            get => _MTorrDrift;
            set => SetProperty(ref _MTorrDrift, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the rough pump target in psia.
        ///     <remarks>
        ///         <para>Range: 0 - 3</para>
        ///     </remarks>
        /// </summary>
        public double RoughPumpTarget
        {
            get => _RoughPumpTarget;
            set => SetProperty(ref _RoughPumpTarget, value);
        }

        #endregion

        #region Method(s)

        /// <summary>
        ///     Sets the properties to their default values, each inside its range.
        /// </summary>
        public void SetDefaultValues()
        {
            RoughPumpTarget = 1;
            HighVacTarget = 100;
            MTorrDrift = 100;
            HoldVacuumDuration = 1;
        }

        /// <summary>
        ///     Returns a new <see cref="LeakCheckModel" /> that is a shallow copy of the current instance.
        /// </summary>
        /// <returns>
        ///     A new <see cref="LeakCheckModel" /> that is a shallow copy of the current instance.
        /// </returns>
        public LeakCheckModel ShallowClone()
        {
            return (LeakCheckModel)MemberwiseClone();
        }

        #endregion
    }
}
