/*
 * Lists the autostart choices; NoChange exists here, but the dropdown offers only the other two.
 */
namespace TalreBex.Infrastructure.Enums
{
    public enum Autostart
    {
        AlwaysOn,
        AlwaysOff,
        NoChange
    }
}
