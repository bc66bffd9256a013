/*
 * Carries the application's up-time as a TimeSpan over the event aggregator; the status bar view
 * model base shows it with hours counting past 24.
 */
using System;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    /// <summary>
    /// Time since the application started.
    /// </summary>
    public class ApplicationUpTimeChangedEvent : PubSubEvent<ApplicationUpTimeChangedEventArgs>
    {
    }

    public class ApplicationUpTimeChangedEventArgs : GenericChangedEventArgs<TimeSpan>
    {
        public ApplicationUpTimeChangedEventArgs(TimeSpan upTime) : base(upTime)
        {
        }
    }
}
