namespace Belrador.Common.Modules.Logging.Models
{
    /// <summary>
    /// Holds nothing yet. The namespace is imported by the program (TalreBex CoreBase), and a
    /// namespace exists in an assembly only while it has a type.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
