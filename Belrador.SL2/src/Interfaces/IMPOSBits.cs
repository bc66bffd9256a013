/*
 * Three boolean bits, whose property names make up UnicardComponentNames.MPOSBits.All.
 */
namespace Belrador.SL2.Interfaces
{
  internal interface IMPOSBits
  {
    bool MPOSBit1 { get; }

    bool MPOSBit2 { get; }

    bool MPOSBit3 { get; }
  }
}
