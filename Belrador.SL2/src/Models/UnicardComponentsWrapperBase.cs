/*
 * Base class that stores an IUnicardComponents instance for subclasses to reach through the
 * protected Components property.
 */
using Belrador.SL2.Interfaces;
using System.Diagnostics;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    public abstract class UnicardComponentsWrapperBase
    {
        public UnicardComponentsWrapperBase(IUnicardComponents components)
        {
            Components = components;
        }

        protected IUnicardComponents Components { get; }
    }
}
