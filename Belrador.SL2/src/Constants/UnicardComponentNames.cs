/*
 * Gives a Unicard's component names as strings, grouped by kind into nested classes. Each group
 * has one string per component and an All list. All is built from the names of the properties that
 * ReflectionHelper.GetPublicProperties returns for that group's interface, so it follows the
 * interface and not the string fields. The outer All joins the twelve group lists in a fixed order
 * through GetAllNames. Every list is built once during type initialization, and ToList keeps that
 * result so reflection does not run again on each enumeration.
 */
using Belrador.MVVM.Utils.Reflection;
using Belrador.SL2.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.SL2.Constants
{
  public static class UnicardComponentNames
  {
    /// <summary>
    /// Set by calling GetAllNames. Reading each nested All there runs that nested class's static
    /// initializer first, so no group list is still null when it is added.
    /// </summary>
    public static readonly IEnumerable<string> All = GetAllNames();

    public static class AnalogIns
    {
      public static readonly string AnalogIn1 = nameof(AnalogIn1);
      public static readonly string AnalogIn2 = nameof(AnalogIn2);
      public static readonly string AnalogIn3 = nameof(AnalogIn3);
      public static readonly string AnalogIn4 = nameof(AnalogIn4);
      public static readonly string AnalogIn5 = nameof(AnalogIn5);
      public static readonly string AnalogIn6 = nameof(AnalogIn6);

      /// <summary>
      /// Comes from the IAnalogIns property names, not from the fields above. Renaming an interface
      /// property changes this list but not the matching string field.
      /// </summary>
      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IAnalogIns)).Select(q => q.Name).ToList();
    }

    public static class AnalogOuts
    {
      public static readonly string AnalogOut1 = nameof(AnalogOut1);
      public static readonly string AnalogOut2 = nameof(AnalogOut2);
      public static readonly string AnalogOut3 = nameof(AnalogOut3);
      public static readonly string AnalogOut4 = nameof(AnalogOut4);
      public static readonly string AnalogOut5 = nameof(AnalogOut5);
      public static readonly string AnalogOut6 = nameof(AnalogOut6);

      /// <summary>
      /// Follows the AnalogIns pattern: the names are read from the IAnalogOuts properties once,
      /// when the class is first used.
      /// </summary>
      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IAnalogOuts)).Select(q => q.Name).ToList();
    }

    public static class GCIns
    {
      public static readonly string GCIn1 = nameof(GCIn1);
      public static readonly string GCIn2 = nameof(GCIn2);

      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IGCIns)).Select(q => q.Name).ToList();
    }

    public static class GCOuts
    {
      public static readonly string GCOut1 = nameof(GCOut1);
      public static readonly string GCOut2 = nameof(GCOut2);

      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IGCOuts)).Select(q => q.Name).ToList();
    }

    public static class LEDs
    {
      public static readonly string LED1 = nameof(LED1);
      public static readonly string LED2 = nameof(LED2);

      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(ILEDs)).Select(q => q.Name).ToList();
    }

    public static class MPOSBits
    {
      public static readonly string MPOSBit1 = nameof(MPOSBit1);
      public static readonly string MPOSBit2 = nameof(MPOSBit2);
      public static readonly string MPOSBit3 = nameof(MPOSBit3);

      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IMPOSBits)).Select(q => q.Name).ToList();
    }

    public static class MultiPositionValves
    {
      public static readonly string MultiPositionValve = nameof(MultiPositionValve);

      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IMultiPositionValves)).Select(q => q.Name).ToList();
    }

    public static class PressureSensors
    {
      /// <summary>
      /// The value is PressureSensors1, not the field's own name, so it equals the IPressureSensors
      /// property name that All is built from.
      /// </summary>
      public static readonly string PressureSensor1 = "PressureSensors1";
      public static readonly string PressureSensor2 = "PressureSensors2";

      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IPressureSensors)).Select(q => q.Name).ToList();
    }

    public static class Solenoids
    {
      public static readonly string Solenoid1 = nameof(Solenoid1);
      public static readonly string Solenoid2 = nameof(Solenoid2);
      public static readonly string Solenoid3 = nameof(Solenoid3);
      public static readonly string Solenoid4 = nameof(Solenoid4);

      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(ISolenoids)).Select(q => q.Name).ToList();
    }

    public static class TemperatureZones
    {
      public static readonly string TemperatureZone1 = nameof(TemperatureZone1);
      public static readonly string TemperatureZone2 = nameof(TemperatureZone2);
      public static readonly string TemperatureZone3 = nameof(TemperatureZone3);
      public static readonly string TemperatureZone4 = nameof(TemperatureZone4);

      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(ITemperatureZones)).Select(q => q.Name).ToList();
    }

    public static class TwoPosValves
    {
      public static readonly string TwoPosA = nameof(TwoPosA);
      public static readonly string TwoPosB = nameof(TwoPosB);

      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(ITwoPosValves)).Select(q => q.Name).ToList();
    }

    public static class VoltageSensors
    {
      public static readonly string VoltageSensor1 = nameof(VoltageSensor1);
      public static readonly string VoltageSensor2 = nameof(VoltageSensor2);
      public static readonly string VoltageSensor3 = nameof(VoltageSensor3);

      public static readonly IEnumerable<string> All = ReflectionHelper.GetPublicProperties(typeof(IVoltageSensors)).Select(q => q.Name).ToList();
    }

    /// <summary>
    /// Adds the groups in declaration order, AnalogIns first and VoltageSensors last, without
    /// removing duplicates. A name present in two groups would appear twice in the result.
    /// </summary>
    private static IEnumerable<string> GetAllNames()
    {
      var _Names = new List<string>();

      _Names.AddRange(UnicardComponentNames.AnalogIns.All);
      _Names.AddRange(UnicardComponentNames.AnalogOuts.All);
      _Names.AddRange(UnicardComponentNames.GCIns.All);
      _Names.AddRange(UnicardComponentNames.GCOuts.All);
      _Names.AddRange(UnicardComponentNames.LEDs.All);
      _Names.AddRange(UnicardComponentNames.MPOSBits.All);
      _Names.AddRange(UnicardComponentNames.MultiPositionValves.All);
      _Names.AddRange(UnicardComponentNames.PressureSensors.All);
      _Names.AddRange(UnicardComponentNames.Solenoids.All);
      _Names.AddRange(UnicardComponentNames.TemperatureZones.All);
      _Names.AddRange(UnicardComponentNames.TwoPosValves.All);
      _Names.AddRange(UnicardComponentNames.VoltageSensors.All);

      return _Names;
    }
  }
}
