/*
 * Writes a raw value typed TValue, while reading it back gives a double.
 */
namespace Belrador.SL2.Models.Base
{
    public interface IComponentSetRawValue<TValue> 
        : IComponentRawValue<TValue>
    {
        bool SetRawValue(TValue value);
    }
}
