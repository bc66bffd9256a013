/*
 * Builds dictionaries of component models for one board by reflecting over the properties of an
 * interface type. Each public method walks the interface's properties and turns each property name
 * into a component name through the MapBase. It then constructs the matching model with the shared
 * event aggregator and board number, and stores the model under the mapped name. Analog inputs,
 * pressure sensors, temperature zones and voltage sensors also receive calibration defaults,
 * looked up by the mapped name. Models whose mapped name differs from their property name get
 * event publishing switched on.
 */
#region using

using Belrador.MVVM.Utils.Reflection;

using Prism.Events;

using System;
using System.Collections.Generic;
using System.Reflection;

using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Interfaces;

using Belrador.Common.Functions;

#endregion

namespace Belrador.SL2.Factories
{
    /// <summary>
    /// Holds no state, and every call builds a new dictionary with new model instances, so repeated
    /// calls for the same board never share models.
    /// </summary>
    internal static class Factory
    {
        #region Functions

        /// <summary>
        /// The result is keyed by mapped component name, not by property name. Properties come from
        /// ReflectionHelper.GetPublicProperties. Several methods below use Type.GetProperties
        /// instead, which for an interface returns only the properties that interface declares
        /// itself and not those of interfaces it extends.
        /// </summary>
        internal static Dictionary<string, AnalogIn> GetAnalogIns(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase, IUnicardCalibrationDefaultSettings calDefaultSettings)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, AnalogIn> analogIns = new Dictionary<string, AnalogIn>();

            foreach (PropertyInfo pInfo in ReflectionHelper.GetPublicProperties(type))
            {
                string componentKey = pInfo.Name;
                // The map translates the property name into the name used as the dictionary key
                // and for calibration lookup, e.g. a property Zone1 mapped to OvenTemp is stored
                // under OvenTemp.
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                // Calibration defaults are fetched by the mapped name, so the calibration settings
                // must be keyed by component name rather than by property name.
                UnicardCalibrationDefaultValues calDefault = calDefaultSettings.GetCalibrationItem(componentPrismName);

                // The last argument is true only when the property was declared on
                // IVirtualAnalogIns itself, not on the interface passed in or any other interface
                // it extends.
                var model = new AnalogIn(eventAggregator, boardNumber, componentKey, componentPrismName, calDefault, pInfo.DeclaringType == typeof(IVirtualAnalogIns));

                // SetCanPublishEvents is called only for renamed components: Zone1 mapped to
                // OvenTemp enables publishing, while a map that returns Zone1 unchanged leaves the
                // call out.
                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                // Dictionary.Add throws ArgumentException if two properties map to the same name,
                // and ArgumentNullException if the mapped name is null. The map must therefore
                // give every property a distinct, non-null name.
                analogIns.Add(componentPrismName, model);
            }
            return analogIns;
        }

        /// <summary>
        /// Same flow as GetAnalogIns, but with no calibration defaults. The virtual flag is set for
        /// properties declared on IVirtualAnalogOuts.
        /// </summary>
        internal static Dictionary<string, AnalogOut> GetAnalogOuts(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, AnalogOut> analogOuts = new Dictionary<string, AnalogOut>();

            foreach (PropertyInfo pInfo in ReflectionHelper.GetPublicProperties(type))
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                var model = new AnalogOut(eventAggregator, boardNumber, componentKey, componentPrismName, pInfo.DeclaringType == typeof(IVirtualAnalogOuts));

                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                analogOuts.Add(componentPrismName, model);
            }
            return analogOuts;
        }

        /// <summary>
        /// Uses Type.GetProperties, so only properties declared directly on the given interface get
        /// a model; members of interfaces it extends are skipped.
        /// </summary>
        internal static Dictionary<string, GCIn> GetGCIns(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, GCIn> gcIns = new Dictionary<string, GCIn>();

            foreach (PropertyInfo pInfo in type.GetProperties())
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                // Takes no calibration defaults and no virtual flag; the board number and both
                // names are all the model receives.
                var model = new GCIn(eventAggregator, boardNumber, componentKey, componentPrismName);
                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                // A duplicate mapped name makes Add throw, leaving the remaining properties
                // unprocessed.
                gcIns.Add(componentPrismName, model);
            }
            return gcIns;
        }

        /// <summary>
        /// Mirrors GetGCIns for outputs, with the same direct-declaration-only property
        /// enumeration.
        /// </summary>
        internal static Dictionary<string, GCOut> GetGCOuts(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, GCOut> gcOuts = new Dictionary<string, GCOut>();

            foreach (PropertyInfo pInfo in type.GetProperties())
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                var model = new GCOut(eventAggregator, boardNumber, componentKey, componentPrismName);

                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                gcOuts.Add(componentPrismName, model);
            }
            return gcOuts;
        }

        /// <summary>
        /// Builds MPOSBit models the same way as GetGCIns: direct properties only, keyed by mapped
        /// name.
        /// </summary>
        internal static Dictionary<string, MPOSBit> GetMPOSBits(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, MPOSBit> mposBits = new Dictionary<string, MPOSBit>();

            foreach (PropertyInfo pInfo in type.GetProperties())
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);
                var model = new MPOSBit(eventAggregator, boardNumber, componentKey, componentPrismName);

                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                mposBits.Add(componentPrismName, model);
            }
            return mposBits;
        }

        /// <summary>
        /// LEDs follow the same pattern, with publishing enabled only when the map renames the
        /// property.
        /// </summary>
        internal static Dictionary<string, LED> GetLEDs(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, LED> leds = new Dictionary<string, LED>();

            foreach (PropertyInfo pInfo in type.GetProperties())
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                var model = new LED(eventAggregator, boardNumber, componentKey, componentPrismName);
                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                leds.Add(componentPrismName, model);
            }
            return leds;
        }

        /// <summary>
        /// Multi-position valves are built like GC inputs, with no calibration defaults and no
        /// virtual flag.
        /// </summary>
        internal static Dictionary<string, MultiPositionValve> GetMultiPositionValves(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, MultiPositionValve> multiPositionValves = new Dictionary<string, MultiPositionValve>();

            foreach (PropertyInfo pInfo in type.GetProperties())
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                var model = new MultiPositionValve(eventAggregator, boardNumber, componentKey, componentPrismName);

                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                multiPositionValves.Add(componentPrismName, model);
            }
            return multiPositionValves;
        }

        /// <summary>
        /// Same flow as GetAnalogIns: calibration defaults are fetched by mapped name, and the
        /// virtual flag is set for properties declared on IVirtualPressureSensors.
        /// </summary>
        internal static Dictionary<string, PressureSensor> GetPressureSensors(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase, IUnicardCalibrationDefaultSettings calDefaultSettings)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, PressureSensor> pressureSensors = new Dictionary<string, PressureSensor>();

            foreach (PropertyInfo pInfo in ReflectionHelper.GetPublicProperties(type))
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                // The lookup happens once per property, before the model exists, so every sensor
                // starts from the defaults stored under its component name.
                UnicardCalibrationDefaultValues calDefault = calDefaultSettings.GetCalibrationItem(componentPrismName);

                var model = new PressureSensor(eventAggregator, boardNumber, componentKey, componentPrismName, calDefault, pInfo.DeclaringType == typeof(IVirtualPressureSensors));

                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                pressureSensors.Add(componentPrismName, model);
            }
            return pressureSensors;
        }

        /// <summary>
        /// Enumerates with GetPublicProperties and marks properties declared on IVirtualSolenoids
        /// as virtual. No calibration defaults are involved.
        /// </summary>
        internal static Dictionary<string, Solenoid> GetSolenoids(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, Solenoid> solenoids = new Dictionary<string, Solenoid>();

            foreach (PropertyInfo pInfo in ReflectionHelper.GetPublicProperties(type))
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                var model = new Solenoid(eventAggregator, boardNumber, componentKey, componentPrismName, pInfo.DeclaringType == typeof(IVirtualSolenoids));
                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                solenoids.Add(componentPrismName, model);
            }
            return solenoids;
        }

        /// <summary>
        /// Follows GetAnalogIns, with the virtual flag tied to IVirtualTemperatureZones and
        /// calibration defaults looked up by mapped name.
        /// </summary>
        internal static Dictionary<string, TemperatureZone> GetTemperatureZones(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase, IUnicardCalibrationDefaultSettings calDefaultSettings)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, TemperatureZone> tempZones = new Dictionary<string, TemperatureZone>();

            foreach (PropertyInfo pInfo in ReflectionHelper.GetPublicProperties(type))
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                UnicardCalibrationDefaultValues calDefault = calDefaultSettings.GetCalibrationItem(componentPrismName);


                var model = new TemperatureZone(eventAggregator, boardNumber, componentKey, componentPrismName, calDefault, pInfo.DeclaringType == typeof(IVirtualTemperatureZones));

                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                tempZones.Add(componentPrismName, model);
            }
            return tempZones;
        }

        /// <summary>
        /// Uses GetPublicProperties like the virtual-aware factories, but every two-position valve
        /// is created with false as its last argument, whatever interface declared the property.
        /// </summary>
        internal static Dictionary<string, TwoPosValve> GetTwoPosValves(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, TwoPosValve> twoPosValves = new Dictionary<string, TwoPosValve>();

            foreach (PropertyInfo pInfo in ReflectionHelper.GetPublicProperties(type))
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                var model = new TwoPosValve(eventAggregator, boardNumber, componentKey, componentPrismName, false);
                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                twoPosValves.Add(componentPrismName, model);
            }
            return twoPosValves;
        }

        /// <summary>
        /// Combines calibration lookup with Type.GetProperties, so voltage sensors inherited from a
        /// base interface get no model. No virtual flag is passed.
        /// </summary>
        internal static Dictionary<string, VoltageSensor> GetVoltageSensors(IEventAggregator eventAggregator, byte boardNumber, Type type, MapBase mapBase, IUnicardCalibrationDefaultSettings calDefaultSettings)
        {
            Information.IsTypeInterface(type);

            Dictionary<string, VoltageSensor> voltageSensors = new Dictionary<string, VoltageSensor>();

            foreach (PropertyInfo pInfo in type.GetProperties())
            {
                string componentKey = pInfo.Name;
                string componentPrismName = GetComponentNameFromKey(mapBase, componentKey);

                // The defaults object returned here goes straight to the model; this method does
                // no null check on it.
                UnicardCalibrationDefaultValues calDefault = calDefaultSettings.GetCalibrationItem(componentPrismName);

                var model = new VoltageSensor(eventAggregator, boardNumber, componentKey, componentPrismName, calDefault);
                if (componentKey != componentPrismName)
                {
                    model.SetCanPublishEvents(true);
                }

                voltageSensors.Add(componentPrismName, model);
            }
            return voltageSensors;
        }

        /// <summary>
        /// Every factory method routes names through here. A null mapBase throws
        /// NullReferenceException on the first property, while an interface with no properties
        /// yields an empty dictionary without touching the map.
        /// </summary>
        static string GetComponentNameFromKey(MapBase mapBase, string key)
        {
            return mapBase.GetMapItemValue(key);
        }
        #endregion
    }
}
