/*
 * Read-only doubles plus a heater max byte, pairing actual and setpoint values with coefficients.
 */
namespace Belrador.SL2.Interfaces
{
  internal interface IBitBdn
  {
    double VT1 { get; }

    double VT2 { get; }

    double C1 { get; }

    double C2 { get; }

    double C3 { get; }

    byte HeaterMax { get; }

    double Actual { get; }

    double Setpoint { get; }
  }
}
