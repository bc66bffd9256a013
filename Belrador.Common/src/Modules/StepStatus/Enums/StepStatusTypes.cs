namespace Belrador.Common.Modules.StepStatus.Enums
{
    /// <summary>
    /// State of one step in the step list.
    /// </summary>
    public enum StepStatusTypes
    {
        /// <summary>
        /// Not run, or stopped by the user.
        /// </summary>
        None,
        /// <summary>
        /// Running under automatic control.
        /// </summary>
        AutoControl,
        Complete,
        Error
    }
}
