using Belrador.Common.Modules.ApplicationStatus.Models;
using Prism.Events;

namespace Belrador.Common.Infrastructure.UILogger.Events
{
    /// <summary>
    /// A status message of a process, shown to the user.
    /// </summary>
    public class ProcessStatusChangedEvent : PubSubEvent<ProcessStatusChangedEventArgs>
    {
    }

    public class ProcessStatusChangedEventArgs : ProcessChangedEventArgs<string>
    {
        public ProcessStatusChangedEventArgs(string value, string name, string processGroup)
            : base(value, name, processGroup)
        {
        }
    }
}
