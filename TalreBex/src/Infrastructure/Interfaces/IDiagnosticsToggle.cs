namespace TalreBex.Infrastructure.Interfaces
{
    /// <summary>
    /// Controls whether the diagnostics UI is shown.
    /// </summary>
    public interface IDiagnosticsToggle
    {
        /// <summary>
        /// IsDiagnosticsSelected toggles the show/hide diagnostics UI.
        /// </summary>
        bool IsDiagnosticsSelected { get; }
    }
}
