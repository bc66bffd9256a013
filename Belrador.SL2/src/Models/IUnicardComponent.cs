/*
 * Gives a component a display name that is itself a settable component.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Models
{
    public interface IUnicardComponent
    {
        IComponentSetValue<string> DisplayName { get; }
    }
}
