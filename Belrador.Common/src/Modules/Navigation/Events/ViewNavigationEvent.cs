using System;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.Events
{
    /// <summary>
    /// Asks for a view to be shown; published by the top and left navigation bars, followed by the
    /// tab control.
    /// </summary>
    public class ViewNavigationEvent<TView> : PubSubEvent<ViewNavigationEventArgs<TView>> where TView : struct, Enum
    {
    }

    public class ViewNavigationEventArgs<TView> : GenericChangedEventArgs<TView> where TView : struct, Enum
    {
        public ViewNavigationEventArgs(TView view) : base(view)
        {
        }
    }
}
