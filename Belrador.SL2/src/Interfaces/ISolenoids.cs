/*
 * Four solenoid on/off states, whose property names form UnicardComponentNames.Solenoids.All.
 */
namespace Belrador.SL2.Interfaces
{
  internal interface ISolenoids : IVirtualSolenoids
  {
    bool Solenoid1 { get; }

    bool Solenoid2 { get; }

    bool Solenoid3 { get; }

    bool Solenoid4 { get; }
  }
}
