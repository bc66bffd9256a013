/*
 * Creates every view model and registers it under its Views key. The method, leak-check and
 * override view models load their default files first. One valves panel view model is built and
 * shared by Diagnostics and Calibration. Diagnostics is created before Display because the Display
 * view model takes it as a constructor argument, and Configuration reuses the view model held by
 * Core.
 */
using Belrador.Common.Modules.Navigation.Maps;
using Prism.Events;
using TalreBex.Modules.Configuration.ViewModels;
using TalreBex.Infrastructure.Enums;
using TalreBex.Models.Instruments;
using TalreBex.Models.Core;
using TalreBex.Modules.Diagnostics.ViewModels;
using TalreBex.Modules.Display.ViewModels;
using TalreBex.Modules.LeakCheck.ViewModels;
using TalreBex.Modules.Methods.ViewModels;
using TalreBex.Modules.Override.ViewModels;
using TalreBex.Modules.UnicardCalibration.ViewModels;

namespace TalreBex.Infrastructure.Maps
{
    internal sealed class ViewModelMap : ViewModelMapBase<Views>
    {
        internal ViewModelMap(IEventAggregator eventAggregator, Instrument instrument, Core core)
        {
            MethodViewModel methodViewModel = new MethodViewModel();
            methodViewModel.LoadDefaultFile();

            LeakCheckViewModel leakCheckViewModel = new LeakCheckViewModel();
            leakCheckViewModel.LoadDefaultFile();

            var valvesVM = new ValvesPanelViewModel(eventAggregator, instrument);

            OverrideViewModel ovrVm = new OverrideViewModel();
            ovrVm.LoadDefaultFile();
            // This runs after LoadDefaultFile and passes the live instrument, so the override view
            // model holds both the saved settings and the current comports.
            ovrVm.LoadInitialCurrentComports(instrument);

            DiagnosticsViewModel diagnosticsViewModel = new DiagnosticsViewModel(eventAggregator, instrument, valvesVM);
            this.AddMapItem(Views.Diagnostics, diagnosticsViewModel);
            
            DisplayViewModel displayViewModel = new DisplayViewModel(eventAggregator, instrument, diagnosticsViewModel);
            // Display is registered wrapped in a TabDisplayViewModel; ProcessMap later reaches the
            // method view model through its DisplayViewModel.MethodViewModel.
            this.AddMapItem(Views.Display, new TabDisplayViewModel(eventAggregator, instrument, displayViewModel));
            
            // These are the same instances that loaded their default files above.
            this.AddMapItem(Views.Method, methodViewModel);
            this.AddMapItem(Views.LeakCheck, leakCheckViewModel);
            this.AddMapItem(Views.Configuration, core.ConfigurationViewModel);
            
            this.AddMapItem(Views.Calibration, 
                new UnicardCalibrationViewModel(eventAggregator, instrument, valvesVM));
            
            this.AddMapItem(Views.Override, ovrVm);
        }
    }
}
