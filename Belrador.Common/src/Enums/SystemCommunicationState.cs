/*
 * Three levels, with None as the zero default value.
 */
namespace Belrador.Common.Enums
{
    public enum SystemCommunicationState
    {
        None,
        Partial,
        Full
    }
}
