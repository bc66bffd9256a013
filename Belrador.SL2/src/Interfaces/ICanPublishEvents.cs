/*
 * A flag, with its setter, controlling whether an implementer may publish events.
 */
namespace Belrador.SL2.Interfaces
{
  public interface ICanPublishEvents
  {
    bool CanPublishEvents { get; }

    void SetCanPublishEvents(bool value);
  }
}
