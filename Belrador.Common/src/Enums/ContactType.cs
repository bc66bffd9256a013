/*
 * Two contact states. Open is zero and therefore the default.
 */
namespace Belrador.Common.Enums
{
    public enum ContactType
    {
        Open,
        Closed
    }
}
