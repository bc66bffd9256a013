namespace Belrador.Common.Utils.Validation
{
    /// <summary>
    /// Holds nothing yet. The namespace is imported by the program (TalreBex Core), and a namespace
    /// exists in an assembly only while it has a type.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
