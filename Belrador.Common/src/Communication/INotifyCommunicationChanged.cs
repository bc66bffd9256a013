/*
 * Declares an event that carries a bool state and a DateTimeOffset timestamp.
 */
using System;

namespace Belrador.Common.Communication
{
    public interface INotifyCommunicationChanged
    {
        event Action<bool, DateTimeOffset> CommunicationChanged;
    }
}
