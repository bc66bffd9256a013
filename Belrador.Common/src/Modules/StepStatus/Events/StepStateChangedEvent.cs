/*
 * Carries a step's id together with its new state, the state being the base class's changed value.
 */
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.Common.Modules.StepStatus.Events
{
    /// <summary>
    /// The state of one step changed.
    /// </summary>
    public class StepStateChangedEvent : PubSubEvent<StepStateChangedEventArgs>
    {
    }

    public class StepStateChangedEventArgs : GenericChangedEventArgs<StepStatusTypes>
    {
        public StepStateChangedEventArgs(string stepId, StepStatusTypes state) : base(state)
        {
            StepId = stepId;
        }

        /// <summary>
        /// Names the step whose state changed, apart from the state held by the base.
        /// </summary>
        public string StepId { get; }
    }
}
