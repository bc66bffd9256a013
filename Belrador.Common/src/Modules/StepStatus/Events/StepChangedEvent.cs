using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.Common.Modules.StepStatus.Events
{
    /// <summary>
    /// The current step changed; the payload is the id of the new current step.
    /// </summary>
    public class StepChangedEvent : PubSubEvent<StepChangedEventArgs>
    {
    }

    public class StepChangedEventArgs : GenericChangedEventArgs<string>
    {
        public StepChangedEventArgs(string stepId) : base(stepId)
        {
        }
    }
}
