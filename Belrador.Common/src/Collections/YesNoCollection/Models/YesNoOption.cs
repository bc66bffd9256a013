/*
 * Option holding a YesNoTypes value. The two-argument constructor passes the given name to the
 * base class, so it becomes both the menu item name and the display name.
 */
using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Collections.YesNoCollection.Enum;

namespace Belrador.Common.Collections.YesNoCollection.Models
{
    public class YesNoOption : OptionModelBase<Enum.YesNoTypes>
    {
        public YesNoOption() : base()
        {

        }

        public YesNoOption(string displayName, YesNoTypes yesNoValue) : base(displayName, yesNoValue)
        {

        }
    }
}
