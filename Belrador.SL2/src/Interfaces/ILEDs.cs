/*
 * Two LED on/off states, whose property names supply UnicardComponentNames.LEDs.All.
 */
namespace Belrador.SL2.Interfaces
{
  internal interface ILEDs
  {
    bool LED1 { get; }

    bool LED2 { get; }
  }
}
