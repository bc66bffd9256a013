/*
 * Builds the navigation stack from the event aggregator, instrument and core by implementing the
 * base builder's steps. These steps create a view-model map, then a process map and a left-bar map
 * derived from it, and finally the top-bar, left-bar and tab-control view models. The steps depend
 * on one another through the private fields, so they must run in dependency order, with Finish
 * last.
 */
using Belrador.Common.Modules.Navigation.Builder;
using Belrador.Common.Modules.Navigation.TabControl.Item;
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Maps;
using TalreBex.Models.Core;
using TalreBex.Models.Instruments;
using Prism.Events;

namespace TalreBex.Modules.Navigation
{
    sealed internal class NavigationBuilder : NavigationBuilderBase
    {
        private readonly Core _Core;
        private readonly IEventAggregator _EventAggregator; 
        private readonly Instrument _Instrument;

        private LeftNavBarMap _LeftNavBarMap;
        private ProcessMap _ProcessMap;
        private ViewModelMap _ViewModelMap;
     
        internal NavigationBuilder(IEventAggregator eventAggregator, Instrument instrument, Core core)
        {            
            _EventAggregator = eventAggregator;
            _Instrument = instrument;
            _Core = core;            
        }

        internal LeftNavBarViewModel LeftNavBarViewModel { get; private set; }
        internal TabControlViewModel TabControlViewModel { get; private set; }        
        internal TopNavBarViewModel TopNavBarViewModel { get; private set; }

        protected override void BuildLeftNavBarMap()
        {
            _LeftNavBarMap = new LeftNavBarMap(_ProcessMap, _ViewModelMap);
        }
        protected override void BuildLeftNavBarViewModel()
        {
            // BuildLeftNavBarMap and BuildTopNavBarViewModel must have run first; a null
            // TopNavBarViewModel here throws when Collection is read.
            LeftNavBarViewModel = new LeftNavBarViewModel(_EventAggregator, _LeftNavBarMap, TopNavBarViewModel.Collection);      
        }
        protected override void BuildProcessMap()
        {
            // This uses _ViewModelMap, so BuildViewModelMap must come first or the process map
            // receives null.
            _ProcessMap = new ProcessMap(_EventAggregator, _Core, _ViewModelMap);
        }       
        protected override void BuildTabControlViewModel()
        {
            TabControlViewModel = new TabControlViewModel(_EventAggregator, _ViewModelMap);
        }
        protected override void BuildTopNavBarViewModel()
        {
            TopNavBarViewModel = new TopNavBarViewModel(_EventAggregator);
        }
        protected override void BuildViewModelMap()
        {
            _ViewModelMap = new ViewModelMap(_EventAggregator, _Instrument, _Core);      
        }
        protected override void Finish()
        {
            // The default top button is selected last, after both bars and the instrument have
            // refreshed.
            TopNavBarViewModel.Refresh();
            LeftNavBarViewModel.Refresh();
            _Instrument.Refresh();
            TopNavBarViewModel.SelectDefaultSelectedButton(); 
        }
    }
}
