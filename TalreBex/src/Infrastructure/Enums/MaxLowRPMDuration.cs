/*
 * Enumerates the maximum low-RPM duration settings and supplies a short display label for each.
 */
namespace TalreBex.Infrastructure.Enums
{
    /// <summary>
    /// No explicit values are assigned, so the underlying numbers run from 0 for FiveMinutes to 6
    /// for Never.
    /// </summary>
    public enum MaxLowRPMDuration
    {
        FiveMinutes,
        TenMinutes,
        TwentyMinutes,
        OneHour,
        TwoHours,
        FourHours,
        Never
    }

    internal static class MaxLowRPMDurationExtensions
    {
        public static string GetDisplayName(this MaxLowRPMDuration value)
        {
            // A value that is not a named member maps to "Error" rather than throwing.
            return value switch
            {
                MaxLowRPMDuration.FiveMinutes => "5 mins",
                MaxLowRPMDuration.TenMinutes => "10 mins",
                MaxLowRPMDuration.TwentyMinutes => "20 mins",
                MaxLowRPMDuration.OneHour => "1 hour",
                MaxLowRPMDuration.TwoHours => "2 hours",
                MaxLowRPMDuration.FourHours => "4 hours",
                MaxLowRPMDuration.Never => "Never",
                _ => "Error"
            };
        }
    }
}
