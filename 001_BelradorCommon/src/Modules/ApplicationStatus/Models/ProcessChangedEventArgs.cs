using Belrador.MVVM.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Models
{
    /// <summary>
    /// A changed value tagged with the name and group of the process it comes from.
    /// </summary>
    public abstract class ProcessChangedEventArgs<TValue> : GenericChangedEventArgs<TValue>
    {
        protected ProcessChangedEventArgs(TValue value, string name, string processGroup)
            : base(value, name)
        {
            Name = name;
            ProcessGroup = processGroup;
        }

        /// <summary>
        /// Name of the process.
        /// </summary>
        public string Name { get; }

        public string ProcessGroup { get; }
    }
}
