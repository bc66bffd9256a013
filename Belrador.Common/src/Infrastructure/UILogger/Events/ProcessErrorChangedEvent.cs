using Belrador.Common.Modules.ApplicationStatus.Models;
using Prism.Events;

namespace Belrador.Common.Infrastructure.UILogger.Events
{
    /// <summary>
    /// An error message of a process, shown to the user; an empty message clears the error.
    /// </summary>
    public class ProcessErrorChangedEvent : PubSubEvent<ProcessErrorChangedEventArgs>
    {
    }

    public class ProcessErrorChangedEventArgs : ProcessChangedEventArgs<string>
    {
        public ProcessErrorChangedEventArgs(string value, string name, string processGroup)
            : base(value, name, processGroup)
        {
        }
    }
}
