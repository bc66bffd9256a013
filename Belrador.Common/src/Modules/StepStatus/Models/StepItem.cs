using Belrador.Common.Modules.StepStatus.Enums;
using Prism.Mvvm;

namespace Belrador.Common.Modules.StepStatus.Models
{
    /// <summary>
    /// One row of the step list. The id matches the UniqueId of the step that runs it.
    /// </summary>
    public class StepItem : BindableBase
    {
        #region Private Fields

        private double _Progress;
        private StepStatusTypes _State;

        #endregion Private Fields

        #region Constructor

        public StepItem(string id, string description, double progress)
        {
            Id = id;
            Description = description;
            _Progress = progress;
        }

        #endregion Constructor

        #region Properties

        public string Id { get; }

        public string Description { get; }

        /// <summary>
        /// Percent done, 0 to 100.
        /// </summary>
        public double Progress
        {
            get => _Progress;
            set => SetProperty(ref _Progress, value);
        }

        public StepStatusTypes State
        {
            get => _State;
            set => SetProperty(ref _State, value);
        }

        #endregion Properties
    }
}
