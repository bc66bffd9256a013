/*
 * Supplies the No and Yes options, in that order, for binding.
 */
using Belrador.Common.Collections.YesNoCollection.Models;
using System.Collections.ObjectModel;

namespace Belrador.Common.Collections.YesNoCollection
{
    public static class YesNoOptionCollection
    {
        /// <summary>
        /// Created once at type initialisation and shared by all users of this field.
        /// </summary>
        public static ObservableCollection<YesNoOption> YesNoOptions = GetYesNoOptions();

        /// <summary>
        /// Each call builds new option objects, so the caller gets a collection separate from
        /// YesNoOptions.
        /// </summary>
        public static ObservableCollection<YesNoOption> GetYesNoOptions()
        {
            return new ObservableCollection<YesNoOption>()
            {
                GetNoOption(),
                GetYesOption(),
            };
        }

        private static YesNoOption GetNoOption()
        {
            return new YesNoOption("No", Enum.YesNoTypes.No);
        }

        private static YesNoOption GetYesOption()
        {
            return new YesNoOption("Yes", Enum.YesNoTypes.Yes);
        }
    }
}
