/*
 * Adds SetValue, which reports its outcome as a bool.
 */
namespace Belrador.SL2.Models.Base
{
    public interface IComponentSetValue<TValue>
        : IComponentValue<TValue>
    {
        bool SetValue(TValue value);
    }
}
