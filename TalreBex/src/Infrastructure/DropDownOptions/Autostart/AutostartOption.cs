/*
 * Wraps Autostart enum values as labelled dropdown options and exposes one shared list of them.
 * Each option takes its label from the GetDisplayName extension. The static collection is filled
 * once, before the class's static field is first used.
 */
using Belrador.Common.Collections.OptionModels;
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Extensions;
using System.Collections.ObjectModel;

namespace TalreBex.Infrastructure.DropDownOptions.Autostart
{
    public sealed class AutostartOption : OptionModelBase<Enums.Autostart>
    {
        public AutostartOption()
            : base()
        { }

        public AutostartOption(Enums.Autostart value)
            : base(value.GetDisplayName(), value)
        { }
    }

    public static class AutostartOptionCollection
    {
        private static ObservableCollection<AutostartOption> GetAutostartOptions()
        {
            // Only AlwaysOn and AlwaysOff are offered; NoChange exists in the enum but is left out
            // of this list.
            return new ObservableCollection<AutostartOption>(
                    new AutostartOption[]
                    {
                        new AutostartOption(Enums.Autostart.AlwaysOn),
                        new AutostartOption(Enums.Autostart.AlwaysOff),

                    });
        }

        /// <summary>
        /// A single instance is shared by every user of the class, so any change to it is visible
        /// everywhere.
        /// </summary>
        public static ObservableCollection<AutostartOption>
            AutostartOptions = GetAutostartOptions();
    }
}
