/*
 * Adds a typed Value to a named component.
 */
namespace Belrador.SL2.Models.Base
{
    public interface IComponentValue<TValue>
        : IComponentBase
    {
        TValue Value { get; }
    }
}
