/*
 * Supplies the left navigation bar for this application's Views enum. It passes the aggregator,
 * the left-bar map and the top-bar buttons to the shared base and adds no behavior of its own.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Belrador.Common.Modules.Navigation.TopNavBar.Button;
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Maps;
using Prism.Events;
using System.Collections.Generic;

namespace TalreBex.Modules.Navigation
{
    public class LeftNavBarViewModel : LeftNavBarViewModelBase<Views> 
    {
        internal LeftNavBarViewModel(IEventAggregator eventAggregator, LeftNavBarMap map, IEnumerable<TopNavButton<Views>> topNavButtons) 
            : base(eventAggregator, map, topNavButtons)
        {
        }           
    }
}
