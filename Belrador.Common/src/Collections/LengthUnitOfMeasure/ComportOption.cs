/*
 * Wraps a serial port number as a byte option, labelled by a menu item name and, in the
 * three-argument form, a separate display name.
 */
using Belrador.Common.Collections.OptionModels;

namespace Belrador.Common.Collections.LengthUnitOfMeasure
{
    public sealed class ComportOption : OptionModelBase<byte>
    {
        public ComportOption() : base()
        {
        }

        public ComportOption(byte comport, string menuItemName) : base(menuItemName, comport)
        {
        }

        public ComportOption(byte comport, string displayName, string menuItemName) : base(menuItemName, displayName, comport)
        {
        }
    }
}
