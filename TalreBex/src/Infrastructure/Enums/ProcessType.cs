/*
 * Keys the processes registered in ProcessMap: cleaning, high-vacuum on/off and leak check.
 */
namespace TalreBex.Infrastructure.Enums
{
    public enum ProcessType
    {
        Cleaning,
        HiVacOnOff,
        LeakCheck
    }
}
