/*
 * Status states an indicator can show, from None to Error.
 */
namespace Belrador.Common.Controls.Indicators
{
    public enum StatusIcons
    {
        None,
        Pending,
        Active,
        Complete,
        Warning,
        Error
    }
}
