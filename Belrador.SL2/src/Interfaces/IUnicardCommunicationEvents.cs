/*
 * Adds a board number to the communication and change-notification interfaces.
 */
using Belrador.Common.Communication;

namespace Belrador.SL2.Interfaces
{
    internal interface IUnicardCommunicationEvents
        : ICommunication, 
        INotifyCommunicationChanged
    {
        byte BoardNumber { get; }
    }
}
