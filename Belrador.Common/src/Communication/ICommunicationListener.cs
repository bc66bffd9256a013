/*
 * Combines the communication status properties with the change notification event.
 */
namespace Belrador.Common.Communication
{
    public interface ICommunicationListener : ICommunication, INotifyCommunicationChanged
    {
    }
}
