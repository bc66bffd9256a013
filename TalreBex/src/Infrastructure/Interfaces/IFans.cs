namespace TalreBex.Infrastructure.Interfaces
{
    /// <summary>
    /// Fan states as read from the instrument; true means the fan is on.
    /// </summary>
    internal interface IFans
    {
        /// <summary>
        /// Fan1 is set true from the IsFan1On PV.
        /// </summary>
        bool Fan1 { get; }
        
        /// <summary>
        /// Fan2 is set true from the IsFan2On PV.
        /// </summary>
        bool Fan2 { get; }
    }
}
