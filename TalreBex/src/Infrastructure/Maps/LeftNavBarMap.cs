/*
 * Builds the left navigation bar's entries for each top-bar section, binding menu labels to
 * commands taken from the process and view-model maps handed to the base class. The constructor
 * runs four group builders. Each builder asks the base for a factory tied to one top-bar button,
 * creates items through it and registers them with AddMapItem. Cleaning, high-vacuum and
 * leak-check actions come from the process map, and file load/save actions come from view models.
 * The settings group works differently: its navigation entries are registered directly, and their
 * save commands are gathered into one FILE container.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation;
using Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.LeftNavBar.Map;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.Utils;
using TalreBex.Infrastructure.Enums;
using TalreBex.Modules.Cleaning.Process;
using TalreBex.Modules.Diagnostics.ViewModels;
using TalreBex.Modules.Configuration.ViewModels;
using TalreBex.Modules.Display.ViewModels;
using TalreBex.Modules.HiVacOnOff.Process;
using TalreBex.Modules.LeakCheck.Process;
using TalreBex.Modules.LeakCheck.ViewModels;
using TalreBex.Modules.Methods.ViewModels;
using TalreBex.Modules.Override.ViewModels;
using TalreBex.Modules.UnicardCalibration.ViewModels;
using System;
using System.Collections.Generic;

namespace TalreBex.Infrastructure.Maps
{
    internal sealed class LeftNavBarMap : LeftNavBarMapBase<ProcessType, Views>
    {
        #region Constructor
        /// <summary>
        /// The base receives both maps plus the singleton top-bar map, and the GetViewModel and
        /// GetProcess lookups below resolve against them.
        /// </summary>
        internal LeftNavBarMap(ProcessMap pMap, ViewModelMap vmMap) :
            base(pMap, vmMap, TopNavBarMap.Instance)
        {
            // Groups are built one after another in this order, and each builder registers its
            // items as it goes.
            AddDisplayLeftNavGroup();
            AddMethodLeftNavGroup();
            AddLeakCheckLeftNavGroup();
            AddSettingsLeftNavGroup();
        }
        #endregion Constructor

        private void AddDisplayLeftNavGroup()
        {
            var navChildFactory = GetNewTopNavChildSectionFactory(TopNavButtonType.View);
            // The load command comes from the method view model nested inside the display view
            // model, not from the view model registered under Views.Method.
            var method = GetViewModel<TabDisplayViewModel>(Views.Display).DisplayViewModel.MethodViewModel;

            // This is a collapsed FILE container: its children are passed in as a list, and the
            // container itself is registered afterwards.
            var cleanParent = navChildFactory.CreateItemContainer("FILE", expanded: false);
            cleanParent.AddChildren(new List<ILeftNavBarItemParameters>
            {
                navChildFactory.CreateSubCommand(method.LoadCommand, "Load Cleaning Method"),
            });
            AddMapItem(cleanParent);
            // Each call looks up the cleaning process again in the process map and binds one of
            // its commands to a single-line item.
            AddMapItem(navChildFactory.CreateSingleLineCommand(GetProcess<CleaningProcess>(ProcessType.Cleaning).StartCommand, "START"));
            AddMapItem(navChildFactory.CreateSingleLineCommand(GetProcess<CleaningProcess>(ProcessType.Cleaning).SkipCommand, "SKIP"));
            AddMapItem(navChildFactory.CreateSingleLineCommand(GetProcess<CleaningProcess>(ProcessType.Cleaning).StopCommand, "STOP"));
            // Both HIVAC items share the same StartCommand. Only the command parameter differs (1
            // for ON, 0 for OFF), so that value is what tells the two apart when the command runs.
            AddMapItem(navChildFactory.CreateSingleLineCommand(GetProcess<HiVacOnOffProcess>(ProcessType.HiVacOnOff).StartCommand, "HIVAC ON", commandParameter: 1));
            AddMapItem(navChildFactory.CreateSingleLineCommand(GetProcess<HiVacOnOffProcess>(ProcessType.HiVacOnOff).StartCommand, "HIVAC OFF", commandParameter: 0));
            GlobalGuidPool.Instance.GetNextUniqueGuid();
            // The diagnostics view model is looked up without a view key, and its toggle command
            // drives the view toggle item.
            AddMapItem(navChildFactory.CreateViewToggleCommand(Views.Diagnostics, "DIAGNOSTICS", GetViewModel<DiagnosticsViewModel>().ViewToggleCommand));
        }

        private void AddMethodLeftNavGroup()
        {
            var navChildFactory = GetNewTopNavChildSectionFactory(TopNavButtonType.Method);
            // Unlike the display group, this FILE container offers both loading and saving of the
            // cleaning method.
            var method = GetViewModel<MethodViewModel>(Views.Method);

            var cleanParent = navChildFactory.CreateItemContainer("FILE", expanded: false);            
            cleanParent.AddChildren(new List<ILeftNavBarItemParameters>
            {
                navChildFactory.CreateSubCommand(method.LoadCommand, "Load Cleaning Method"),
                navChildFactory.CreateSubCommand(method.SaveCommand, "Save Cleaning Method")
            });
            AddMapItem(cleanParent);
        }

        private void AddLeakCheckLeftNavGroup()
        {
            var navChildFactory = GetNewTopNavChildSectionFactory(TopNavButtonType.LeakCheck);
			var method = GetViewModel<LeakCheckViewModel>(Views.LeakCheck);

			var leakCheckSave = navChildFactory.CreateItemContainer("FILE", expanded: false);
			leakCheckSave.AddChildren(new List<ILeftNavBarItemParameters>
			{
				navChildFactory.CreateSubCommand(method.LoadCommand, "Load Leak Check"),
				navChildFactory.CreateSubCommand(method.SaveCommand, "Save Leak Check"),
			});
			AddMapItem(leakCheckSave);

            AddMapItem(navChildFactory.CreateSingleLineCommand(GetProcess<LeakCheckProcess>(ProcessType.LeakCheck).StartCommand, "START"));
            AddMapItem(navChildFactory.CreateSingleLineCommand(GetProcess<LeakCheckProcess>(ProcessType.LeakCheck).StopCommand, "STOP"));
        }

        private void AddSettingsLeftNavGroup()
        {
            var navChildFactory = GetNewTopNavChildSectionFactory(TopNavButtonType.Settings);
            // One group id is shared by the configuration, calibration and override navigation
            // entries created below.
            var groupId = GlobalGuidPool.Instance.GetNextUniqueGuid();
            var saveConfigCommand = GetViewModel<ConfigurationViewModel>(Views.Configuration).SaveDefaultCommand;
            var saveCalibrationCommand = GetViewModel<UnicardCalibrationViewModel>(Views.Calibration).SaveUnicardCalibrationCommand;

            var settingsSave = navChildFactory.CreateItemContainer("FILE", expanded: false);
            // The list collects sub-commands from all three helpers. Before returning its
            // children, each helper registers its own navigation entry as a side effect.
            var list = new List<ILeftNavBarItemParameters>();
            list.AddRange(CreateConfigurationNavigation(navChildFactory, groupId, saveConfigCommand));
            list.AddRange(CreateCalibrationNavigation(navChildFactory, groupId, saveCalibrationCommand));
            list.AddRange(CreateOverrideNavigation(navChildFactory, groupId));
            settingsSave.AddChildren(list);
            // The FILE container is registered last, after the three navigation entries the
            // helpers have already added.
            AddMapItem(settingsSave);
        }

        private IEnumerable<ILeftNavBarItemParameters> CreateConfigurationNavigation(
            LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId,
            System.Windows.Input.ICommand configCommand)
        {
            // Only configuration asks for a border. Calibration passes the same positional false,
            // while override relies on the factory defaults.
            var navParent = parentFactory.CreateNavigation(Views.Configuration, groupId, "CONFIGURATION", false, hasBorder: true);
            AddMapItem(navParent);
            // The child factory is keyed by the navigation entry's UniqueId, so the returned
            // sub-command is tied to that entry even though the caller places it in the FILE
            // container.
            var navChildFactory = GetNewLeftNavChildSectionFactory(navParent.UniqueId);
            return new List<ILeftNavBarItemParameters>
            {
                navChildFactory.CreateSubCommand(configCommand, "Save Configuration"),
            };
        }

        private IEnumerable<ILeftNavBarItemParameters> CreateCalibrationNavigation(
            LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId,
            System.Windows.Input.ICommand saveCommand)
        {
            var navParent = parentFactory.CreateNavigation(Views.Calibration, groupId, "CALIBRATION", false);
            AddMapItem(navParent);
            var navChildFactory = GetNewLeftNavChildSectionFactory(navParent.UniqueId);
            return new List<ILeftNavBarItemParameters>
            {
                navChildFactory.CreateSubCommand(saveCommand, "Save Calibration"),                
            };
        }

        private IEnumerable<ILeftNavBarItemParameters> CreateOverrideNavigation(
            LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId)
        {
            var navParent = parentFactory.CreateNavigation(Views.Override, groupId, "OVERRIDE");
            AddMapItem(navParent);
            // Override contributes two sub-commands, save defaults and device manager, both taken
            // from its own view model rather than passed in.
            var overrideViewModel = GetViewModel<OverrideViewModel>(Views.Override);
            var navChildFactory = GetNewLeftNavChildSectionFactory(navParent.UniqueId);
            return new List<ILeftNavBarItemParameters>
            {
                navChildFactory.CreateSubCommand(overrideViewModel.SaveDefaultCommand, "Save Override"),
                navChildFactory.CreateSubCommand(overrideViewModel.DeviceManagerCommand, "Device Manager")
            };
        }
    }
}
