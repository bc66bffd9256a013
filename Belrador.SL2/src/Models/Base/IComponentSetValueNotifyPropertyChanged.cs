using System.ComponentModel;

namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// A settable value that raises property change.
    /// </summary>
    public interface IComponentSetValueNotifyPropertyChanged<TValue>
        : IComponentSetValue<TValue>,
        INotifyPropertyChanged
    {
    }
}
