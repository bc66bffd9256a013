/*
 * Builds the single top navigation bar layout: three buttons tied to the Display, Method and Leak
 * Check views, plus a Settings button that has no view.
 */
using TalreBex.Infrastructure.Enums;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;

namespace TalreBex.Infrastructure.Maps
{
    internal sealed class TopNavBarMap : TopNavBarMapBase<Views>
    {
        public static TopNavBarMap Instance { get; }

        static TopNavBarMap()
        {
            Instance = new TopNavBarMap();
        }

        private TopNavBarMap()
        {
            // Of the four buttons, only VIEW passes true for the first boolean flag, and only
            // SETTINGS passes true for the second.
            this.RegisterButtonToView(TopNavButtonType.View, Views.Display, "VIEW", null, true, false);
            this.RegisterButtonToView(TopNavButtonType.Method, Views.Method, "METHOD", null, false, false);
            this.RegisterButtonToView(TopNavButtonType.LeakCheck, Views.LeakCheck, "LEAK CHECK", null, false, false);
            this.RegisterButton(TopNavButtonType.Settings, "SETTINGS", null, false, true);
        }
    }
}
