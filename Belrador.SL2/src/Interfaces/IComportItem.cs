/*
 * Identifies a device by its name, board number and comport number.
 */
namespace Belrador.SL2.Interfaces
{
  internal interface IComportItem
  {
    string DeviceName { get; }

    byte BoardNumber { get; }

    byte Comport { get; }
  }
}
