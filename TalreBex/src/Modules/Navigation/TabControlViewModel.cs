/*
 * Binds the shared tab control base to this application's Views, pairing the fixed TabItemViewMap
 * singleton with the view-model map that NavigationBuilder creates.
 */
using Belrador.Common.Modules.TabControl.ViewModels;
using Belrador.Common.Modules.Navigation.TabControl.Item;
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Maps;
using Prism.Events;

namespace TalreBex.Modules.Navigation
{
    sealed public class TabControlViewModel : TabControlViewModelBase<Views>
    {
        internal TabControlViewModel(IEventAggregator eventAggregator, ViewModelMap viewModelMap)
         : base(eventAggregator, TabItemViewMap.Instance, viewModelMap)
        { 

        }      
    }
}
