/*
 * Computes a heater power byte for a temperature zone and packages it in a BitBdnResult, together
 * with the readings to carry forward. Generate takes either an IBitBdn or its values passed one by
 * one. Cryo and Pid zones pass heaterMax straight through, and Valve zones get 0xFF or 0. Every
 * other zone type runs a scaled formula, and only that path fills VT1, VT2 and the diagnostic
 * properties of the result.
 */
using Belrador.SL2.Enums;
using Belrador.SL2.Interfaces;
using Belrador.Common.Functions.Formats.Numerics;

namespace Belrador.SL2.Lib
{
	internal static class BitBdn
	{
		internal static BitBdnResult Generate(TemperatureZoneTypes zoneType, IBitBdn bitbdn)
		{
			return Generate(zoneType, bitbdn.HeaterMax, bitbdn.Actual, bitbdn.Setpoint, bitbdn.VT1, bitbdn.VT2, bitbdn.C1, bitbdn.C2, bitbdn.C3);
		}

		internal static BitBdnResult Generate(TemperatureZoneTypes zoneType, byte heaterMax, double actual, double setpoint, double vt1, double vt2, double c1, double c2, double c3)
		{
			if (zoneType == TemperatureZoneTypes.Cryo)
			{
				return new BitBdnResult(heaterMax);
			}

			if (zoneType == TemperatureZoneTypes.Pid)
			{
				return new BitBdnResult(heaterMax);
			}

			if (zoneType == TemperatureZoneTypes.Valve)
			{
				// Only a setpoint exactly equal to double.MaxValue yields 0xFF; every other
				// setpoint, NaN included, yields 0.
				if (setpoint == double.MaxValue)
				{
					return new BitBdnResult(0xFF);
				}
				else
				{
					return new BitBdnResult(0);
				}
			}
			else
			{
				double tDiff = 0.0;
				double multiplier = 10.0;

				// Temperatures are multiplied by 10 here, and the power is divided by 10 again at
				// the end of the formula.
				double priorActual = vt2 * multiplier;
				double bitBdnActual = actual * multiplier;
				double bitBdnSetpoint = setpoint * multiplier;

				tDiff = bitBdnSetpoint - bitBdnActual;
				// A zero difference would make the c3 term divide by zero, so it is replaced with
				// 1.
				if (tDiff == 0.0)
				{
					tDiff = 1.0;
				}

				// Only the c3 term is divided by tDiff. Example: actual 20, setpoint 25, vt2 19,
				// c1 0, c2 1, c3 1 give 200, 250, a prior of 190 and a tDiff of 50, so the power
				// is (640 + 0 + 50 - 10/50) / 10 = 68.98 before LimitToByte.
				double powerAsDouble = (640 + c1 + c2 * (bitBdnSetpoint - bitBdnActual) - c3 * (bitBdnActual - priorActual) / tDiff) / multiplier;
				byte heaterPower = Bytes.LimitToByte(powerAsDouble);

				if (heaterPower > heaterMax)
				{
					heaterPower = heaterMax;
				}

				// The constructor takes (power, vt1, vt2), so the result's VT1 receives actual and
				// its VT2 receives the incoming vt1, moving the reading history on by one.
				return new BitBdnResult(heaterPower, actual, vt1)
				{
					tDiff = tDiff,
					multiplier = multiplier,
					priorActual = priorActual,
					bitBdnActual = bitBdnActual,
					bitBdnSetpoint = bitBdnSetpoint,
					powerAsDouble = powerAsDouble
				};
			}
		}
	}

	internal sealed class BitBdnResult
	{
		internal BitBdnResult(byte heaterPower, double vt1, double vt2)
		{
			IgnoreVT = false;
			HeaterPower = heaterPower;
			VT1 = vt1;
			VT2 = vt2;
		}
		/// <summary>
		/// Used by the non-formula paths: IgnoreVT is true, and VT1 and VT2 stay at 0.
		/// </summary>
		internal BitBdnResult(byte heaterPower)
		{
			IgnoreVT = true;
			HeaterPower = heaterPower;
		}

		internal byte HeaterPower { get; }
		internal double VT1 { get; }
		internal double VT2 { get; }
		internal bool IgnoreVT { get; }

		internal double tDiff { get; set; }
		internal double multiplier { get; set; }
		internal double priorActual { get; set; }
		internal double bitBdnActual { get; set; }
		internal double bitBdnSetpoint { get; set; }
		internal double powerAsDouble { get; set; }
	}
}
