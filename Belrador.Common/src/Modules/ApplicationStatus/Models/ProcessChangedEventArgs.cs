using Belrador.MVVM.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Models
{
    /// <summary>
    /// A changed value of a process; the process's name is the property name. No subscriber tells
    /// the process groups apart, so the group is not kept.
    /// </summary>
    public abstract class ProcessChangedEventArgs<TValue> : GenericChangedEventArgs<TValue>
    {
        protected ProcessChangedEventArgs(TValue value, string name, string processGroup)
            : base(value, name)
        {
        }
    }
}
