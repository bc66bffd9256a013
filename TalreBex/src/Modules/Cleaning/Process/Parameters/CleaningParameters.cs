/*
 * Carries the settings for one cleaning run on top of the base parameters. These are whether the
 * current cycle is heated, a progress percentage, and the mTorr pressures at which high vacuum
 * cycling switches the pump off and back on.
 */
using Belrador.Common.Modules.Process;
using TalreBex.Infrastructure.Models.Base;
using TalreBex.Modules.Configuration.Models;
using TalreBex.Modules.Methods.Models;
using System;

namespace TalreBex.Modules.Cleaning.Process.Parameters
{
    internal sealed class CleaningParameters : ParametersBase<MethodModel>
    {
        #region Private Fields

        private const double FULL_PERCENT = 100;

        #endregion

        #region Constructor

        public CleaningParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher, MethodModel model)
            : base(configuration, processStatusPublisher, model)
        {
        }

        #endregion

        #region Properties

        public bool IsHeatedCycle { get; internal set; }
        public double Progress { get; internal set; }

        public double CycleHighVacOffTargetMtorr { get; set; }

        public double CycleHighVacOnTargetMtorr { get; set; }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Progress is current over target as a rounded whole percentage: 45 of 60 gives 0.75 and
        /// so 75. Values above target give more than 100. Math.Round rounds midpoints to even, so
        /// 12.5 becomes 12.
        /// </summary>
        internal void CalculateProgress(double current, double target)
        {
            double fraction = current / target;
            Progress = Math.Round(fraction * FULL_PERCENT);
        }

        #endregion
    }
}
