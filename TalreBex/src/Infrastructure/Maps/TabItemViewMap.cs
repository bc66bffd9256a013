/*
 * Holds one shared map that marks which views appear as tab items. Six views are mapped.
 * Diagnostics is not mapped, because its view model is passed into the Display view model instead.
 */
using System.Windows;
using Belrador.Common.Modules.Navigation.TabControl.Enums;
using Belrador.Common.Modules.Navigation.TabControl.Map;
using TalreBex.Infrastructure.Enums;

namespace TalreBex.Infrastructure.Maps
{
    internal sealed class TabItemViewMap : TabItemViewMapBase<Views>
    {
        public static TabItemViewMap Instance { get; }

        /// <summary>
        /// The static constructor builds the instance once, on first access to the class.
        /// </summary>
        static TabItemViewMap()
        {
            Instance = new TabItemViewMap();
        }

        private TabItemViewMap()
        {
            this.MapViewToTabItem(Views.Display, ViewType.TabItem);
            this.MapViewToTabItem(Views.Method, ViewType.TabItem);
            this.MapViewToTabItem(Views.LeakCheck, ViewType.TabItem);
            this.MapViewToTabItem(Views.Configuration, ViewType.TabItem);
            this.MapViewToTabItem(Views.Calibration, ViewType.TabItem);
            this.MapViewToTabItem(Views.Override, ViewType.TabItem);
        }
    }
}
