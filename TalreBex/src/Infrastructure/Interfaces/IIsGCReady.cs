/*
 * Exposes two read-only ready flags, one for GC A and one for GC B.
 */
namespace TalreBex.Infrastructure.Interfaces
{
    internal interface IIsGCReady
    {
        bool IsGCReadyA { get; }
        bool IsGCReadyB { get; }
    }
}
