namespace Belrador.MVVM.Models
{
    /// <summary>
    /// An object whose shown values can be brought up to date on request.
    /// </summary>
    public interface IRefreshable
    {
        /// <summary>
        /// Brings the values up to date.
        /// </summary>
        void Refresh();
    }
}
