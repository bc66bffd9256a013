/*
 * Thin subclass that gives the shared top navigation bar base the application's Views type and the
 * TopNavBarMap singleton.
 */
using Belrador.Common.Modules.Navigation.TopNavBar.ViewModels;
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Maps;
using Prism.Events;

namespace TalreBex.Modules.Navigation
{
    public class TopNavBarViewModel : TopNavBarViewModelBase<Views>
    {
        internal TopNavBarViewModel(IEventAggregator eventAggregator) 
            : base (eventAggregator, TopNavBarMap.Instance)
        {

        }
    }
}
