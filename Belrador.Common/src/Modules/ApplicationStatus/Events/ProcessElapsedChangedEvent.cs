using System;
using Belrador.Common.Modules.ApplicationStatus.Models;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    /// <summary>
    /// Elapsed time of the running step (or of a whole run) of a process.
    /// </summary>
    public class ProcessElapsedChangedEvent : PubSubEvent<ProcessElapsedChangedEventArgs>
    {
    }

    public class ProcessElapsedChangedEventArgs : ProcessChangedEventArgs<TimeSpan>
    {
        public ProcessElapsedChangedEventArgs(TimeSpan value, string name, string processGroup)
            : base(value, name, processGroup)
        {
        }
    }
}
