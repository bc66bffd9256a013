/*
 * Joins comport and oven-controller access with read-only oven and unicard override flags.
 */
using TalreBex.Infrastructure.Interfaces;

namespace TalreBex.Modules.Override.Models
{
    internal interface IOverrideModel : I3100Comports, IOvenControllers
    {
        bool IsOvenOverrideEnabled { get; }
        bool IsUnicardOverrideEnabled { get; }
    }
}
