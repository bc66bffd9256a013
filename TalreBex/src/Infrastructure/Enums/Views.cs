/*
 * Names the application's views; ViewModelMap registers all seven, while the tab map registers six
 * and leaves out Diagnostics.
 */
namespace TalreBex.Infrastructure.Enums
{
    public enum Views
    {
        Display,
        Method,
        LeakCheck,
        Configuration,
        Calibration,
        Override,
        Diagnostics
    }
}
