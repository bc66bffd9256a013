using System.Collections.Generic;
using Belrador.Common.Modules.StepStatus.Models;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.Common.Modules.StepStatus.Events
{
    /// <summary>
    /// Hands a process's step list to the step display.
    /// </summary>
    public class StepItemsAddedEvent : PubSubEvent<StepItemsAddedEventArgs>
    {
    }

    /// <summary>
    /// The step items. The selected index is not used: the step display follows StepChangedEvent.
    /// </summary>
    public class StepItemsAddedEventArgs : GenericChangedEventArgs<IEnumerable<StepItem>>
    {
        public StepItemsAddedEventArgs(IEnumerable<StepItem> stepItems, int selectedIndex)
            : base(stepItems)
        {
        }
    }
}
