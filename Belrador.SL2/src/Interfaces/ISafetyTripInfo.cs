/*
 * Safety state of one named heater on a board, including its trip message.
 */
namespace Belrador.SL2.Interfaces
{
  public interface ISafetyTripInfo
  {
    bool IsSafetyEnabled { get; }

    bool IsSafetyTripped { get; }

    string SafetyMessage { get; }

    string Name { get; }

    byte BoardNumber { get; }
  }
}
