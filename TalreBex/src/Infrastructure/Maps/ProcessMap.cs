/*
 * Registers the three runnable processes under their ProcessType keys. Cleaning and leak check are
 * built here and bound to view models taken from the ViewModelMap, so that map must already be
 * filled. The high-vacuum on/off entry reuses the instance held by Core instead of creating a new
 * one.
 */
using Belrador.Common.Modules.Navigation.Maps;
using Prism.Events;
using TalreBex.Models.Core;
using TalreBex.Infrastructure.Enums;
using TalreBex.Modules.Cleaning.Process;
using TalreBex.Modules.HiVacOnOff.Process;
using TalreBex.Modules.LeakCheck.Process;
using TalreBex.Modules.Display.ViewModels;
using TalreBex.Modules.LeakCheck.ViewModels;

namespace TalreBex.Infrastructure.Maps
{
    internal sealed class ProcessMap : ProcessMapBase<ProcessType>
    {
        internal ProcessMap(IEventAggregator eventAggregator, Core core, ViewModelMap vmMap)
        {
            // The cleaning process receives the method view model that sits inside the Display
            // tab's view model.
            this.AddMapItem(ProcessType.Cleaning, 
                new CleaningProcess(eventAggregator, core, vmMap.GetViewModel<TabDisplayViewModel>(Views.Display).DisplayViewModel.MethodViewModel));
            
            this.AddMapItem(ProcessType.HiVacOnOff, 
                core._HiVacOnOffProcess);
            
            this.AddMapItem(ProcessType.LeakCheck, 
                new LeakCheckProcess(eventAggregator, core, vmMap.GetViewModel<LeakCheckViewModel>(Views.LeakCheck)));
        }
    }
}
