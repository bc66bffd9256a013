using System;
using System.Collections.Generic;
using Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters;

namespace Belrador.Common.Modules.Interfaces
{
    /// <summary>
    /// The entries of a left navigation bar for the views <typeparamref name="TView"/>, in the order
    /// they were added.
    /// </summary>
    public interface ILeftNavBarMap<TView> where TView : struct, Enum
    {
        IEnumerable<ILeftNavBarItemParameters> Items { get; }
    }
}
