/*
 * Holds a single bindable value whose change notifications use the item's Name as the property
 * name, so listeners see Name rather than "Value".
 */
using System.Diagnostics;
using Prism.Mvvm;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    public class BindableItem<TValue> : BindableBase
    {
        private TValue _Value;

        public BindableItem(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public TValue Value
        {
            get => _Value;
            set => SetProperty(ref _Value, value,Name);
        }
    }
}
