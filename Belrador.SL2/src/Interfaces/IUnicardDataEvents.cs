/*
 * Adds a board number to the data-received and data-processed interfaces.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IUnicardDataEvents
        : INotifyDataReceived,
        INotifyDataProcessed, IDataProcessed, IDataReceived
    {
        byte BoardNumber { get; }
    }
}
