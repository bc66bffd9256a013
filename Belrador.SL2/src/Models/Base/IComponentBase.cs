/*
 * Root of the component value interfaces, carrying only a Name.
 */
using Belrador.SL2.Models;

namespace Belrador.SL2.Models.Base
{
    public interface IComponentBase
    {
        string Name { get; }
    }
}
