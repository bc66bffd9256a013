/*
 * Gives the controller type for up to four ovens, along with a helper that picks one by number.
 * GetOvenController maps ids 1 to 4 to the matching property and returns OvenControllerType.None
 * for any other id.
 */
using Belrador.Modbus.Enums;

namespace TalreBex.Infrastructure.Interfaces
{
    internal interface IOvenControllers
    {
        OvenControllerType Oven1Controller { get; }
        OvenControllerType Oven2Controller { get; }
        OvenControllerType Oven3Controller { get; }
        OvenControllerType Oven4Controller { get; }
    }

    internal static class IOvenControllerExtensions
    {
        internal static OvenControllerType GetOvenController(this IOvenControllers Controllers, int id)
        {
            switch (id)
            {
                case 1:
                    return Controllers.Oven1Controller;
                case 2:
                    return Controllers.Oven2Controller;
                case 3:
                    return Controllers.Oven3Controller;
                case 4:
                    return Controllers.Oven4Controller;
                // Out-of-range ids, such as 0 or 5, land here and give None instead of throwing.
                default:
                    return OvenControllerType.None;
            }
        }
    }
}
