/*
 * Flags whether a component is virtual, with its own Name, separate from IComponentBase.
 */
namespace Belrador.SL2.Models
{
    public interface IVirtualUnicardComponent
    {
        bool IsVirtualComponent { get; }

        string Name { get; }
    }
}
