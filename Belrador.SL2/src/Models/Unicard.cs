using Belrador.Common.Enums;
using Belrador.Logging;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.Utils.Serialization;
using Belrador.SL2.Factories;
using Belrador.SL2.Handlers;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Models.Serializable;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Belrador.SL2.Models
{
    #region Class

    internal class Unicard : EventAggregatorBase, IAnalogIns, IVirtualAnalogIns, IAnalogOuts, IVirtualAnalogOuts, IGCIns
        , IGCOuts, IMPOSBits, ILEDs, IMultiPositionValves, IPressureSensors, IVirtualPressureSensors, ISolenoids
        , IVirtualSolenoids, ITemperatureZones, IVirtualTemperatureZones, ITwoPosValves, IVoltageSensors, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Unicard"/> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public Unicard(IUnicardParameters parameters)
            : this(parameters.EventAggregator, parameters.Map, parameters.BoardNumber, parameters.LogDirectory,
                parameters.CalibrationDirectory, parameters.SettingsDirectory, parameters.DefaultSettings)
        {
        }

        #endregion

        #region Properties

        public readonly byte BoardNumber;

        private Dictionary<string, AnalogIn> _AnalogIns;

        private Dictionary<string, AnalogOut> _AnalogOuts;

        private Dictionary<string, GCIn> _GCIns;

        private Dictionary<string, GCOut> _GCOuts;

        private Dictionary<string, LED> _LEDs;

        private Dictionary<string, string> _LinkedComponents;

        private Dictionary<string, MPOSBit> _MPOSBits;

        private Dictionary<string, MultiPositionValve> _MultiPositionValves;

        private Dictionary<string, PressureSensor> _PressureSensors;

        private Dictionary<string, Solenoid> _Solenoids;

        private Dictionary<string, TemperatureZone> _TemperatureZones;

        private Dictionary<string, TwoPosValve> _TwoPosValves;

        private Dictionary<string, VoltageSensor> _VoltageSensors;

        private readonly string _LogDirectory;
        private readonly string _SettingsDirectory;
        private readonly string _CalibrationDirectory;
        private readonly IUnicardCalibrationDefaultSettings _UnicardCalibrationDefaultSettings;
        private readonly BelradorFileSerializationHelper<CalibrationCollections> _CalibrationDataSerializer = new BelradorFileSerializationHelper<CalibrationCollections>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Unicard"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="map">The map.</param>
        /// <param name="boardNumber">The board number.</param>
        /// <param name="logDirectory">The log directory.</param>
        /// <param name="calibrationDirectory">The calibration directory.</param>
        /// <param name="settingsDirectory">The settings directory.</param>
        /// <param name="calSettings">The cal settings.</param>
        public Unicard(IEventAggregator eventAggregator, MapBase map, byte boardNumber, string logDirectory = null
            , string calibrationDirectory = null, string settingsDirectory = null
            , IUnicardCalibrationDefaultSettings calSettings = null)
            : base(eventAggregator)
        {
            // With no log directory given, logs go to the map's calibration path, not to a
            // separate log location.
            _LogDirectory = logDirectory ?? map.CalibrationPath;
            _CalibrationDirectory = calibrationDirectory ?? map.CalibrationPath;
            _SettingsDirectory = settingsDirectory ?? map.SettingsPath;
            _UnicardCalibrationDefaultSettings = calSettings ?? new UnicardCalibrationDefaultSettings();

            BoardNumber = boardNumber;
            MapBase = map;
            // Any failure while building components or reading files is logged and swallowed. The
            // instance may then exist with some dictionaries still null, and the accessors would
            // throw NullReferenceException.
            try
            {
                // The paths are joined by plain concatenation, so the directory must end in a
                // separator. For example, "C:\Cal\" with board 3 gives "C:\Cal\Unicard3.xml",
                // while "C:\Cal" would give "C:\CalUnicard3.xml".
                CalibrationFileName = string.Format("{0}Unicard{1}.xml", _CalibrationDirectory, BoardNumber);
                SettingsFileName = string.Format("{0}Unicard{1}Settings.xml", _SettingsDirectory, BoardNumber);
                Initialize();
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(_LogDirectory, ex, string.Format("Unicard{0}", BoardNumber));
            }
        }

        /// <summary>
        /// Gets the analog in1.
        /// </summary>
        /// <value>
        /// The analog in1.
        /// </value>
        public ICalibrationSetValues<double> AnalogIn1 { get { return _AnalogIns[MapBase.GetMapItemValue("AnalogIn1")]; } }

        /// <summary>
        /// Gets the analog in2.
        /// </summary>
        /// <value>
        /// The analog in2.
        /// </value>
        public ICalibrationSetValues<double> AnalogIn2 { get { return _AnalogIns[MapBase.GetMapItemValue("AnalogIn2")]; } }

        /// <summary>
        /// Gets the analog in3.
        /// </summary>
        /// <value>
        /// The analog in3.
        /// </value>
        public ICalibrationSetValues<double> AnalogIn3 { get { return _AnalogIns[MapBase.GetMapItemValue("AnalogIn3")]; } }

        /// <summary>
        /// Gets the analog in4.
        /// </summary>
        /// <value>
        /// The analog in4.
        /// </value>
        public ICalibrationSetValues<double> AnalogIn4 { get { return _AnalogIns[MapBase.GetMapItemValue("AnalogIn4")]; } }

        /// <summary>
        /// Gets the analog in5.
        /// </summary>
        /// <value>
        /// The analog in5.
        /// </value>
        public ICalibrationSetValues<double> AnalogIn5 { get { return _AnalogIns[MapBase.GetMapItemValue("AnalogIn5")]; } }

        /// <summary>
        /// Gets the analog in6.
        /// </summary>
        /// <value>
        /// The analog in6.
        /// </value>
        public ICalibrationSetValues<double> AnalogIn6 { get { return _AnalogIns[MapBase.GetMapItemValue("AnalogIn6")]; } }

        /// <summary>
        /// Gets the analog out1.
        /// </summary>
        /// <value>
        /// The analog out1.
        /// </value>
        public IComponentSetValue<byte> AnalogOut1 { get { return _AnalogOuts[MapBase.GetMapItemValue("AnalogOut1")]; } }

        /// <summary>
        /// Gets the analog out2.
        /// </summary>
        /// <value>
        /// The analog out2.
        /// </value>
        public IComponentSetValue<byte> AnalogOut2 { get { return _AnalogOuts[MapBase.GetMapItemValue("AnalogOut2")]; } }

        /// <summary>
        /// Gets the analog out3.
        /// </summary>
        /// <value>
        /// The analog out3.
        /// </value>
        public IComponentSetValue<byte> AnalogOut3 { get { return _AnalogOuts[MapBase.GetMapItemValue("AnalogOut3")]; } }

        /// <summary>
        /// Gets the analog out4.
        /// </summary>
        /// <value>
        /// The analog out4.
        /// </value>
        public IComponentSetValue<byte> AnalogOut4 { get { return _AnalogOuts[MapBase.GetMapItemValue("AnalogOut4")]; } }

        /// <summary>
        /// Gets the analog out5.
        /// </summary>
        /// <value>
        /// The analog out5.
        /// </value>
        public IComponentSetValue<byte> AnalogOut5 { get { return _AnalogOuts[MapBase.GetMapItemValue("AnalogOut5")]; } }

        /// <summary>
        /// Gets the analog out6.
        /// </summary>
        /// <value>
        /// The analog out6.
        /// </value>
        public IComponentSetValue<byte> AnalogOut6 { get { return _AnalogOuts[MapBase.GetMapItemValue("AnalogOut6")]; } }

        /// <summary>
        /// Gets or sets a value indicating whether [g cin1].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [g cin1]; otherwise, <c>false</c>.
        /// </value>
        public bool GCIn1 { get { return _GCIns[MapBase.GetMapItemValue("GCIn1")].Value; } set { _GCIns[MapBase.GetMapItemValue("GCIn1")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [g cin2].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [g cin2]; otherwise, <c>false</c>.
        /// </value>
        public bool GCIn2 { get { return _GCIns[MapBase.GetMapItemValue("GCIn2")].Value; } set { _GCIns[MapBase.GetMapItemValue("GCIn2")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [g cout1].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [g cout1]; otherwise, <c>false</c>.
        /// </value>
        public bool GCOut1 { get { return _GCOuts[MapBase.GetMapItemValue("GCOut1")].Value; } set { _GCOuts[MapBase.GetMapItemValue("GCOut1")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [g cout2].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [g cout2]; otherwise, <c>false</c>.
        /// </value>
        public bool GCOut2 { get { return _GCOuts[MapBase.GetMapItemValue("GCOut2")].Value; } set { _GCOuts[MapBase.GetMapItemValue("GCOut2")].SetValue(value); } }

        /// <summary>
        /// Gets the last process.
        /// </summary>
        /// <value>
        /// The last process.
        /// </value>
        public DateTime? LastProcess { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether [led1].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [led1]; otherwise, <c>false</c>.
        /// </value>
        public bool LED1 { get { return _LEDs[MapBase.GetMapItemValue("LED1")].Value; } set { _LEDs[MapBase.GetMapItemValue("LED1")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [led2].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [led2]; otherwise, <c>false</c>.
        /// </value>
        public bool LED2 { get { return _LEDs[MapBase.GetMapItemValue("LED2")].Value; } set { _LEDs[MapBase.GetMapItemValue("LED2")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [MPOS bit1].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [MPOS bit1]; otherwise, <c>false</c>.
        /// </value>
        public bool MPOSBit1 { get { return _MPOSBits[MapBase.GetMapItemValue("MPOSBit1")].Value; } set { _MPOSBits[MapBase.GetMapItemValue("MPOSBit1")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [MPOS bit2].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [MPOS bit2]; otherwise, <c>false</c>.
        /// </value>
        public bool MPOSBit2 { get { return _MPOSBits[MapBase.GetMapItemValue("MPOSBit2")].Value; } set { _MPOSBits[MapBase.GetMapItemValue("MPOSBit2")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [MPOS bit3].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [MPOS bit3]; otherwise, <c>false</c>.
        /// </value>
        public bool MPOSBit3 { get { return _MPOSBits[MapBase.GetMapItemValue("MPOSBit3")].Value; } set { _MPOSBits[MapBase.GetMapItemValue("MPOSBit3")].SetValue(value); } }

        /// <summary>
        /// Gets or sets the multi valve.
        /// </summary>
        /// <value>
        /// The multi valve.
        /// </value>
        public int MultiPositionValve { get { return _MultiPositionValves[MapBase.GetMapItemValue("MultiPositionValve")].Value; } set { _MultiPositionValves[MapBase.GetMapItemValue("MultiPositionValve")].SetValue(value); } }

        /// <summary>
        /// Gets the pressure sensors1.
        /// </summary>
        /// <value>
        /// The pressure sensors1.
        /// </value>
        public ICalibrationSetValues<double> PressureSensors1 { get { return _PressureSensors[MapBase.GetMapItemValue("PressureSensors1")]; } }

        /// <summary>
        /// Gets the pressure sensors2.
        /// </summary>
        /// <value>
        /// The pressure sensors2.
        /// </value>
        public ICalibrationSetValues<double> PressureSensors2 { get { return _PressureSensors[MapBase.GetMapItemValue("PressureSensors2")]; } }

        /// <summary>
        /// Gets or sets a value indicating whether [solenoid1].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [solenoid1]; otherwise, <c>false</c>.
        /// </value>
        public bool Solenoid1 { get { return _Solenoids[MapBase.GetMapItemValue("Solenoid1")].Value; } set { _Solenoids[MapBase.GetMapItemValue("Solenoid1")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [solenoid2].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [solenoid2]; otherwise, <c>false</c>.
        /// </value>
        public bool Solenoid2 { get { return _Solenoids[MapBase.GetMapItemValue("Solenoid2")].Value; } set { _Solenoids[MapBase.GetMapItemValue("Solenoid2")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [solenoid3].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [solenoid3]; otherwise, <c>false</c>.
        /// </value>
        public bool Solenoid3 { get { return _Solenoids[MapBase.GetMapItemValue("Solenoid3")].Value; } set { _Solenoids[MapBase.GetMapItemValue("Solenoid3")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [solenoid4].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [solenoid4]; otherwise, <c>false</c>.
        /// </value>
        public bool Solenoid4 { get { return _Solenoids[MapBase.GetMapItemValue("Solenoid4")].Value; } set { _Solenoids[MapBase.GetMapItemValue("Solenoid4")].SetValue(value); } }

        /// <summary>
        /// Gets the temperature zone1.
        /// </summary>
        /// <value>
        /// The temperature zone1.
        /// </value>
        public IComponentSetValue<double> TemperatureZone1 { get { return _TemperatureZones[MapBase.GetMapItemValue("TemperatureZone1")]; } }

        /// <summary>
        /// Gets the temperature zone2.
        /// </summary>
        /// <value>
        /// The temperature zone2.
        /// </value>
        public IComponentSetValue<double> TemperatureZone2 { get { return _TemperatureZones[MapBase.GetMapItemValue("TemperatureZone2")]; } }

        /// <summary>
        /// Gets the temperature zone3.
        /// </summary>
        /// <value>
        /// The temperature zone3.
        /// </value>
        public IComponentSetValue<double> TemperatureZone3 { get { return _TemperatureZones[MapBase.GetMapItemValue("TemperatureZone3")]; } }

        /// <summary>
        /// Gets the temperature zone4.
        /// </summary>
        /// <value>
        /// The temperature zone4.
        /// </value>
        public IComponentSetValue<double> TemperatureZone4 { get { return _TemperatureZones[MapBase.GetMapItemValue("TemperatureZone4")]; } }

        /// <summary>
        /// Gets or sets a value indicating whether [two position A].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [two position A]; otherwise, <c>false</c>.
        /// </value>
        public bool TwoPosA { get { return _TwoPosValves[MapBase.GetMapItemValue("TwoPosA")].Value; } set { _TwoPosValves[MapBase.GetMapItemValue("TwoPosA")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [two position B].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [two position B]; otherwise, <c>false</c>.
        /// </value>
        public bool TwoPosB { get { return _TwoPosValves[MapBase.GetMapItemValue("TwoPosB")].Value; } set { _TwoPosValves[MapBase.GetMapItemValue("TwoPosB")].SetValue(value); } }

        /// <summary>
        /// Gets the virtual analog in1.
        /// </summary>
        /// <value>
        /// The virtual analog in1.
        /// </value>
        public ICalibrationSetValue<double> VirtualAnalogIn1 { get { return _AnalogIns[MapBase.GetMapItemValue("VirtualAnalogIn1")]; } }

        /// <summary>
        /// Gets the virtual analog out1.
        /// </summary>
        /// <value>
        /// The virtual analog out1.
        /// </value>
        public IComponentSetValue<byte> VirtualAnalogOut1 { get { return _AnalogOuts[MapBase.GetMapItemValue("VirtualAnalogOut1")]; } }

        /// <summary>
        /// Gets the virtual analog out2.
        /// </summary>
        /// <value>
        /// The virtual analog out2.
        /// </value>
        public IComponentSetValue<byte> VirtualAnalogOut2 { get { return _AnalogOuts[MapBase.GetMapItemValue("VirtualAnalogOut2")]; } }

        /// <summary>
        /// Gets the virtual pressure sensors1.
        /// </summary>
        /// <value>
        /// The virtual pressure sensors1.
        /// </value>
        public ICalibrationSetValue<double> VirtualPressureSensors1 { get { return _PressureSensors[MapBase.GetMapItemValue("VirtualPressureSensors1")]; } }

        /// <summary>
        /// Gets or sets a value indicating whether [virtual solenoid1].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [virtual solenoid1]; otherwise, <c>false</c>.
        /// </value>
        public bool VirtualSolenoid1 { get { return _Solenoids[MapBase.GetMapItemValue("VirtualSolenoid1")].Value; } set { _Solenoids[MapBase.GetMapItemValue("VirtualSolenoid1")].SetValue(value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [virtual solenoid2].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [virtual solenoid2]; otherwise, <c>false</c>.
        /// </value>
        public bool VirtualSolenoid2 { get { return _Solenoids[MapBase.GetMapItemValue("VirtualSolenoid2")].Value; } set { _Solenoids[MapBase.GetMapItemValue("VirtualSolenoid2")].SetValue(value); } }

        /// <summary>
        /// Gets the virtual temperature zone1.
        /// </summary>
        /// <value>
        /// The virtual temperature zone1.
        /// </value>
        public IComponentSetValue<double> VirtualTemperatureZone1 { get { return _TemperatureZones[MapBase.GetMapItemValue("VirtualTemperatureZone1")]; } }

        /// <summary>
        /// Gets the virtual temperature zone2.
        /// </summary>
        /// <value>
        /// The virtual temperature zone2.
        /// </value>
        public IComponentSetValue<double> VirtualTemperatureZone2 { get { return _TemperatureZones[MapBase.GetMapItemValue("VirtualTemperatureZone2")]; } }

        /// <summary>
        /// Gets the voltage sensor1.
        /// </summary>
        /// <value>
        /// The voltage sensor1.
        /// </value>
        public ICalibrationSetValue<double> VoltageSensor1 { get { return _VoltageSensors[MapBase.GetMapItemValue("VoltageSensor1")]; } }

        /// <summary>
        /// Gets the voltage sensor2.
        /// </summary>
        /// <value>
        /// The voltage sensor2.
        /// </value>
        public ICalibrationSetValue<double> VoltageSensor2 { get { return _VoltageSensors[MapBase.GetMapItemValue("VoltageSensor2")]; } }

        /// <summary>
        /// Gets the voltage sensor3.
        /// </summary>
        /// <value>
        /// The voltage sensor3.
        /// </value>
        public ICalibrationSetValue<double> VoltageSensor3 { get { return _VoltageSensors[MapBase.GetMapItemValue("VoltageSensor3")]; } }

        /// <summary>
        /// Gets or sets the comm fail count threshold.
        /// </summary>
        /// <value>
        /// The comm fail count threshold.
        /// </value>
        internal int CommFailCountThreshold { get; set; }

        /// <summary>
        /// Gets or sets the type of the gc ready contact.
        /// </summary>
        /// <value>
        /// The type of the gc ready contact.
        /// </value>
        internal ContactType GCReadyContactType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ignore gc out1 shutdown].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ignore gc out1 shutdown]; otherwise, <c>false</c>.
        /// </value>
        internal bool IgnoreGCOut1Shutdown { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ignore gc out2 shutdown].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ignore gc out2 shutdown]; otherwise, <c>false</c>.
        /// </value>
        internal bool IgnoreGCOut2Shutdown { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [inverse gc ready].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [inverse gc ready]; otherwise, <c>false</c>.
        /// </value>
        internal bool InverseGCReady { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is MPOS bits enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is MPOS bits enabled; otherwise, <c>false</c>.
        /// </value>
        internal bool IsMPOSBitsEnabled { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is solenoids inversed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is solenoids inversed]; otherwise, <c>false</c>.
        /// </value>
        internal bool IsSolenoidsInversed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is two position valves inversed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is two position valves inversed]; otherwise, <c>false</c>.
        /// </value>
        internal bool IsTwoPosValvesInversed { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is vitual components enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is vitual components enabled; otherwise, <c>false</c>.
        /// </value>
        internal bool IsVitualComponentsEnabled { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether [link active].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [link active]; otherwise, <c>false</c>.
        /// </value>
        internal bool LinkActive { get; set; }

        /// <summary>
        /// Gets the map.
        /// </summary>
        /// <value>
        /// The map.
        /// </value>
        internal MapBase MapBase { get; private set; }

        /// <summary>
        /// Gets the name of the calibration file.
        /// </summary>
        /// <value>
        /// The name of the calibration file.
        /// </value>
        private string CalibrationFileName { get; }

        /// <summary>
        /// Gets the name of the settings file.
        /// </summary>
        /// <value>
        /// The name of the settings file.
        /// </value>
        private string SettingsFileName { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Adds a component name to link with the virtual component name.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <param name="virtualComponentName">Name of the virtual component.</param>
        /// <exception cref="System.NotImplementedException">Component Not Found.</exception>
        /// <exception cref="System.Exception">Unsupported</exception>
        public void AddLinkComponent(string componentName, string virtualComponentName)
        {
            // GetComponent throws NotImplementedException for a name found in none of the
            // dictionaries, before any type checks run.
            var comp = GetComponent(componentName);
            var virtualComponent = GetComponent(virtualComponentName);

            SupportedVirtualComponent(comp);
            SupportedVirtualComponent(virtualComponent);

            // SupportedVirtualComponent has already admitted only Solenoid, AnalogIn,
            // TemperatureZone, PressureSensor or AnalogOut. The cast assumes each of these
            // implements IVirtualUnicardComponent, and would throw NullReferenceException if one
            // does not.
            var vComp = virtualComponent as IVirtualUnicardComponent;
            if (!vComp.IsVirtualComponent)
            {
                throw new Exception(string.Format("{0} is not a virtual component.", virtualComponentName));
            }
            // Dictionary.Add throws ArgumentException when componentName is already linked. Each
            // real component can feed only one virtual component, but several real components may
            // feed the same virtual one.
            _LinkedComponents.Add(componentName, virtualComponentName);
        }

        /// <summary>
        /// Enables the MPOS bits for this board.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [is enabled].</param>
        public void SetIsMPOSBitsEnabled(bool value)
        {
            IsMPOSBitsEnabled = value;
        }

        /// <summary>
        /// Enables the vitual components.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [is enable].</param>
        public void SetIsVitualComponentsEnabled(bool value)
        {
            // This returns early when there is no change, so handlers are never attached twice. A
            // second subscribe would make every mirrored write happen twice.
            if (IsVitualComponentsEnabled == value)
            {
                return;
            }

            IsVitualComponentsEnabled = value;
            if (value)
            {
                SubscribeVirtualComponentEvents();
            }
            else
            {
                UnsubscribeVirtualComponentEvents();
            }
        }

        public override string ToString()
        {
            return string.Format("Unicard{0}", BoardNumber.ToString());
        }

        /// <summary>
        /// Gets the analog in.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal AnalogIn GetAnalogIn(string componentName)
        {
            // This looks up the dictionary name directly, not the map key, and throws
            // KeyNotFoundException when it is absent.
            return _AnalogIns[componentName];
        }

        /// <summary>
        /// Gets the analog ins.
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, AnalogIn>.ValueCollection GetAnalogIns()
        {
            // This returns a live view of the dictionary's values, not a copy.
            return _AnalogIns.Values;
        }

        /// <summary>
        /// Gets the analog out.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal AnalogOut GetAnalogOut(string componentName)
        {
            return _AnalogOuts[componentName];
        }

        /// <summary>
        /// Gets the analog outs.
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, AnalogOut>.ValueCollection GetAnalogOuts()
        {
            return _AnalogOuts.Values;
        }

        /// <summary>
        /// Gets the g cin.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal GCIn GetGCIn(string componentName)
        {
            return _GCIns[componentName];
        }

        /// <summary>
        /// Gets the g cout.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal GCOut GetGCOut(string componentName)
        {
            return _GCOuts[componentName];
        }

        /// <summary>
        /// Gets the led.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal LED GetLED(string componentName)
        {
            return _LEDs[componentName];
        }

        /// <summary>
        /// Gets the MPOS bit.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal MPOSBit GetMPOSBit(string componentName)
        {
            return _MPOSBits[componentName];
        }

        /// <summary>
        /// Gets the multi valve.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal MultiPositionValve GetMultiPositionValve(string componentName)
        {
            return _MultiPositionValves[componentName];
        }

        /// <summary>
        /// Gets the pressure sensor.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal PressureSensor GetPressureSensor(string componentName)
        {
            return _PressureSensors[componentName];
        }

        /// <summary>
        /// Gets the pressure sensors.
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, PressureSensor>.ValueCollection GetPressureSensors()
        {
            return _PressureSensors.Values;
        }

        /// <summary>
        /// Gets the solenoid.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal Solenoid GetSolenoid(string componentName)
        {
            return _Solenoids[componentName];
        }

        /// <summary>
        /// Gets the solenoids.
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, Solenoid>.ValueCollection GetSolenoids()
        {
            return _Solenoids.Values;
        }

        /// <summary>
        /// Gets the temperature zone.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal TemperatureZone GetTemperatureZone(string componentName)
        {
            return _TemperatureZones[componentName];
        }

        /// <summary>
        /// Gets the temperature zones.
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, TemperatureZone>.ValueCollection GetTemperatureZones()
        {
            return _TemperatureZones.Values;
        }

        /// <summary>
        /// Gets the two position valve.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal TwoPosValve GetTwoPosValve(string componentName)
        {
            return _TwoPosValves[componentName];
        }

        /// <summary>
        /// Gets the two position valves.
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, TwoPosValve>.ValueCollection GetTwoPosValves()
        {
            return _TwoPosValves.Values;
        }

        /// <summary>
        /// Gets the voltage sensor.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        internal VoltageSensor GetVoltageSensor(string componentName)
        {
            return _VoltageSensors[componentName];
        }

        /// <summary>
        /// Updates the component with the latest settings.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <exception cref="System.ArgumentException">componentName cannot be null or empty</exception>
        internal void RefreshComponent(string componentName)
        {
            // Whitespace-only names are rejected here too. A valid name that matches no component
            // still throws from GetComponent.
            if (string.IsNullOrWhiteSpace(componentName))
            {
                throw new ArgumentException("componentName cannot be null or empty");
            }

            // Components that are not IRefreshable are skipped without error.
            var refreshable = GetComponent(componentName) as IRefreshable;
            if (refreshable != null)
            {
                refreshable.Refresh();
            }
        }

        /// <summary>
        /// Extracts the calibration data.
        /// </summary>
        /// <returns></returns>
        internal CalibrationCollections ExtractCalibrationData()
        {
            var results = new CalibrationCollections();

            foreach (var item in _AnalogIns)
            {
                // The order is analog ins, pressure sensors, voltage sensors, then temperature
                // zones. This sets the element order in the saved file, while the import matches
                // by key and does not depend on order.
                results.CalibrationItems.Add(item.Value.GetCalibrationItem());
            }

            foreach (var item in _PressureSensors)
            {
                results.CalibrationItems.Add(item.Value.GetCalibrationItem());
            }

            foreach (var item in _VoltageSensors)
            {
                results.CalibrationItems.Add(item.Value.GetCalibrationItem());
            }

            foreach (var item in _TemperatureZones)
            {
                results.CalibrationItems.Add(item.Value.GetCalibrationItem());
            }

            return results;
        }
        /// <summary>
        /// Saves the calibration data.
        /// </summary>
        internal void SaveCalibrationData()
        {
            try
            {
                CalibrationCollections cal = ExtractCalibrationData();

                // The directory is created on demand, so the first save on a new machine does not
                // fail for lack of a folder.
                if (!Directory.Exists(_CalibrationDirectory))
                {
                    Directory.CreateDirectory(_CalibrationDirectory);
                }

                var result = _CalibrationDataSerializer.Serialize(CalibrationFileName, cal);
                // A serializer failure is turned into an exception only so that it reaches the
                // single log call below. The caller never sees it.
                if (!result.WasSuccessful)
                {
                    throw new Exception("Save Calibration Failed - " + result.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(_LogDirectory, ex, string.Format("Unicard{0}", BoardNumber));
            }
        }

        /// <summary>
        /// Creates the default settings.
        /// </summary>
        protected void CreateDefaultSettings()
        {
            // With no settings directory configured, no default file is written. LoadSettings then
            // fails to read and leaves every setting at its type default.
            if (string.IsNullOrWhiteSpace(_SettingsDirectory))
            {
                return;
            }

            try
            {
                if (!Directory.Exists(_SettingsDirectory))
                {
                    Directory.CreateDirectory(_SettingsDirectory);
                }

                // An existing settings file is never overwritten, so values edited by hand survive
                // a restart.
                if (File.Exists(SettingsFileName))
                {
                    return;
                }

                var settingsCollection = new SettingsCollection();

                settingsCollection.Settings.Add(new SettingsItem()
                {
                    BoardNumber = BoardNumber,
                    Name = "InverseGCReady",
                    Value = false
                });

                settingsCollection.Settings.Add(new SettingsItem()
                {
                    BoardNumber = BoardNumber,
                    Name = "GCReadyContactType",
                    Value = ContactType.Open
                });

                settingsCollection.Settings.Add(new SettingsItem()
                {
                    BoardNumber = BoardNumber,
                    Name = "IsSolenoidsInversed",
                    Value = false
                });

                // The default of 2 matches the minimum that LoadSettings enforces.
                settingsCollection.Settings.Add(new SettingsItem()
                {
                    BoardNumber = BoardNumber,
                    Name = "CommFailCountThreshold",
                    Value = 2
                });

                var serializer = new BelradorFileSerializationHelper<SettingsCollection>();

                // The serializer's result is not checked. A failed write shows up only when
                // LoadSettings finds no readable file.
                serializer.Serialize(SettingsFileName, settingsCollection);
                settingsCollection.Settings.Clear();
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(_LogDirectory, ex, string.Format("Unicard{0}", BoardNumber));
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the AnalogIn object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void AnalogIn_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_LinkedComponents.Count == 0)
            {
                return;
            }

            // Only the real-to-virtual direction is handled for analog ins. A change on the
            // virtual side is not pushed back.
            if (sender is AnalogIn)
            {
                var analogIn = sender as AnalogIn;
                if (_LinkedComponents.ContainsKey(analogIn.Name))
                {
                    var virtualName = _LinkedComponents[analogIn.Name];
                    if (_AnalogIns.ContainsKey(virtualName))
                    {
                        var analogInVirtual = GetAnalogIn(_LinkedComponents[analogIn.Name]);

                        // Zero and Gain are copied before the raw DAC value, so the virtual
                        // reading is scaled the same way as the real one.
                        analogInVirtual.Zero.SetValue(analogIn.Zero.Value);
                        analogInVirtual.Gain.SetValue(analogIn.Gain.Value);
                        analogInVirtual.SetValue(analogIn.DAC);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the AnalogOuts object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void AnalogOuts_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_LinkedComponents.Count == 0)
            {
                return;
            }

            // Only changes to "Value" are mirrored. Other property notifications from an analog
            // out are ignored.
            if (e.PropertyName == "Value")
            {
                var analogOut = sender as AnalogOut;

                // A real component pushes its value to the single virtual target linked from it.
                // The else branch handles the reverse direction, where a virtual component pushes
                // to every real component linked to it.
                if (_LinkedComponents.ContainsKey(analogOut.Name))
                {
                    var virtualName = _LinkedComponents[analogOut.Name];
                    if (_AnalogOuts.ContainsKey(virtualName))
                    {
                        GetAnalogOut(_LinkedComponents[analogOut.Name]).SetValue(analogOut.Value);
                    }
                    else
                    {
                        // The target is not an analog out, so the byte is converted. On a solenoid
                        // only 255 and 0 switch it, and any value in between leaves it alone. A
                        // temperature zone is turned fully on at 255 and off for anything else.
                        var comp = GetComponent(virtualName);
                        if (comp is Solenoid)
                        {
                            SetSolenoidFromAnalogOut(comp, analogOut.Value);
                        }
                        else if (comp is TemperatureZone)
                        {
                            SetTemperatureZoneFromAnalogOut(comp, analogOut.Value);
                        }
                    }
                }
                else if (_LinkedComponents.ContainsValue(analogOut.Name))
                {
                    // Writing to a linked component raises its own PropertyChanged. If both ends
                    // are subscribed, the echo comes back through the first branch and writes the
                    // same value again.
                    foreach (var item in _LinkedComponents)
                    {
                        if (item.Value != analogOut.Name)
                        {
                            continue;
                        }
                        if (_AnalogOuts.ContainsKey(item.Key))
                        {
                            GetAnalogOut(item.Key).SetValue(analogOut.Value);
                        }
                        else
                        {
                            var comp = GetComponent(item.Key);
                            if (comp is Solenoid)
                            {
                                SetSolenoidFromAnalogOut(comp, analogOut.Value);
                            }
                            else if (comp is TemperatureZone)
                            {
                                SetTemperatureZoneFromAnalogOut(comp, analogOut.Value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the SL2 component based on the component name.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        /// <exception cref="System.NotImplementedException">Component Not Found.</exception>
        private object GetComponent(string componentName)
        {
            var getComponent = GetFromDictionary(_AnalogIns, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_AnalogOuts, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_GCIns, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_GCOuts, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_MPOSBits, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_LEDs, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_MultiPositionValves, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_Solenoids, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_PressureSensors, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_TemperatureZones, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_TwoPosValves, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }
            getComponent = GetFromDictionary(_VoltageSensors, componentName);
            if (getComponent != null)
            {
                return getComponent;
            }

            // NotImplementedException is used here to mean "no such component". Callers catching
            // it get the not-found case.
            throw new NotImplementedException("Component Not Found.");
        }

        /// <summary>
        /// Gets a component from a dictionary object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dictonary">The dictonary.</param>
        /// <param name="componentName">Name of the component.</param>
        /// <returns></returns>
        private object GetFromDictionary<T>(Dictionary<string, T> dictonary, string componentName)
            where T : IComponentBase
        {
            // This returns null instead of throwing, so GetComponent can try each dictionary in
            // turn. The order of dictionaries decides which component wins when the same name
            // appears in more than one.
            if (dictonary.Keys.Contains(componentName))
            {
                return dictonary[componentName];
            }
            return null;
        }

        /// <summary>
        /// Handles the SetpointChanged event of the Heater object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="value">The new setpoint.</param>
        private void Heater_SetpointChanged(object sender, double value)
        {
            if (_LinkedComponents.Count == 0)
            {
                return;
            }

            if (sender is Heater)
            {
                var heater = sender as Heater;
                // The virtual zone copies the real zone's Zero and Gain before the setpoint, so
                // the mirrored setpoint is read with the same calibration.
                if (_LinkedComponents.ContainsKey(heater.Name))
                {
                    var virtualComp = _LinkedComponents[heater.Name];
                    if (_TemperatureZones.ContainsKey(virtualComp))
                    {
                        var tZone = GetTemperatureZone(_LinkedComponents[heater.Name]);
                        var itemTZone = GetTemperatureZone(heater.Name);

                        tZone.Zero.SetValue(itemTZone.Zero.Value);
                        tZone.Gain.SetValue(itemTZone.Gain.Value);
                        tZone.Controller.SetSetpoint(heater.Value);
                    }
                    else
                    {
                        // Other target types have only an on/off meaning. The setpoint drives them
                        // only when it equals double.MaxValue, which means on, or double.MinValue,
                        // which means off. Any ordinary temperature is ignored.
                        var comp = GetComponent(virtualComp);
                        if (comp is Solenoid)
                        {
                            SetSolenoidFromTemperatureZone(comp, heater.Value);
                        }
                        else if (comp is AnalogOut)
                        {
                            SetAnalogOutFromTemperatureZone(comp, heater.Value);
                        }
                    }
                }
                else if (_LinkedComponents.ContainsValue(heater.Name))
                {
                    foreach (var item in _LinkedComponents)
                    {
                        if (item.Value != heater.Name)
                        {
                            continue;
                        }
                        if (_TemperatureZones.ContainsKey(item.Key))
                        {
                            // The reverse direction copies only the setpoint, not Zero or Gain.
                            GetTemperatureZone(item.Key).Controller.SetSetpoint(heater.Value);
                        }
                        else
                        {
                            var comp = GetComponent(item.Key);
                            if (comp is Solenoid)
                            {
                                SetSolenoidFromTemperatureZone(comp, heater.Value);
                            }
                            else if (comp is AnalogOut)
                            {
                                SetAnalogOutFromTemperatureZone(comp, heater.Value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the HeaterMaxChanged event of the Heater object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="value">The new heater maximum.</param>
        private void Heater_HeaterMaxChanged(object sender, byte value)
        {
            if (_LinkedComponents.Count == 0)
            {
                return;
            }

            if (sender is Heater)
            {
                var heater = sender as Heater;
                if (_LinkedComponents.ContainsKey(heater.Name))
                {
                    var virtualComp = _LinkedComponents[heater.Name];
                    if (_TemperatureZones.ContainsKey(virtualComp))
                    {
                        // Heater maximum is mirrored only between temperature zones. A link to a
                        // solenoid or an analog out ignores it.
                        GetTemperatureZone(_LinkedComponents[heater.Name]).Controller.SetHeaterMax(heater.HeaterMax.Value);
                    }
                }
                else if (_LinkedComponents.ContainsValue(heater.Name))
                {
                    foreach (var item in _LinkedComponents)
                    {
                        if (item.Value != heater.Name)
                        {
                            continue;
                        }
                        if (_TemperatureZones.ContainsKey(item.Key))
                        {
                            GetTemperatureZone(item.Key).Controller.SetHeaterMax(heater.HeaterMax.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the SL2 components.
        /// </summary>
        private void Initialize()
        {
            // This must be created before any handler can run. Each handler reads
            // _LinkedComponents.Count first and would throw on null.
            _LinkedComponents = new Dictionary<string, string>();

            _AnalogIns = Factory.GetAnalogIns(EventAggregator, BoardNumber, typeof(IAnalogIns), MapBase,_UnicardCalibrationDefaultSettings);
            _AnalogOuts = Factory.GetAnalogOuts(EventAggregator, BoardNumber, typeof(IAnalogOuts), MapBase);
            _GCIns = Factory.GetGCIns(EventAggregator, BoardNumber, typeof(IGCIns), MapBase);
            _GCOuts = Factory.GetGCOuts(EventAggregator, BoardNumber, typeof(IGCOuts), MapBase);
            _MPOSBits = Factory.GetMPOSBits(EventAggregator, BoardNumber, typeof(IMPOSBits), MapBase);
            _LEDs = Factory.GetLEDs(EventAggregator, BoardNumber, typeof(ILEDs), MapBase);
            _MultiPositionValves = Factory.GetMultiPositionValves(EventAggregator, BoardNumber, typeof(IMultiPositionValves), MapBase);
            _PressureSensors = Factory.GetPressureSensors(EventAggregator, BoardNumber, typeof(IPressureSensors), MapBase,_UnicardCalibrationDefaultSettings);
            _Solenoids = Factory.GetSolenoids(EventAggregator, BoardNumber, typeof(ISolenoids), MapBase);
            _TemperatureZones = Factory.GetTemperatureZones(EventAggregator, BoardNumber, typeof(ITemperatureZones), MapBase, _UnicardCalibrationDefaultSettings);
            _TwoPosValves = Factory.GetTwoPosValves(EventAggregator, BoardNumber, typeof(ITwoPosValves), MapBase);
            _VoltageSensors = Factory.GetVoltageSensors(EventAggregator, BoardNumber, typeof(IVoltageSensors), MapBase, _UnicardCalibrationDefaultSettings);

            // This runs before the board-zero check, so every board starts with its multi-position
            // valve at 1. It needs the map to resolve "MultiPositionValve", otherwise the
            // constructor's catch logs the KeyNotFoundException.
            MultiPositionValve = 1;

            // Board zero gets its components but never touches the disk. It loads no calibration,
            // creates no settings file and applies no settings, so CommFailCountThreshold stays at
            // 0 rather than being clamped to 2.
            if (BoardNumber == 0)
            {
                return;
            }

            // The order matters. Calibration is loaded first, then a default settings file is
            // written only if none exists, and only then are settings read. A new board therefore
            // picks up the defaults written one line earlier.
            LoadCalibrationData();
            CreateDefaultSettings();
            LoadSettings();
        }

        /// <summary>
        /// Loads the calibration data.
        /// </summary>
        private void LoadCalibrationData()
        {
            //if the file doesn't exist, save default
            if (!File.Exists(CalibrationFileName))
            {
                // Writes the defaults taken from the freshly built components, so a board with no
                // calibration file still gets one on disk before the read below. If that save
                // fails it is only logged, and the deserialize that follows then finds no file and
                // returns without importing.
                SaveCalibrationData();
            }

            // A failed read leaves every component on the defaults it got from the factory.
            // Nothing is thrown and nothing is logged here.
            var result = _CalibrationDataSerializer.Deserialize(CalibrationFileName);
            if (!result.WasSuccessful)
            {
                return;
            }

            ImportCalibrationData(result.DeserializedModel.CalibrationItems);
        }

        public void ImportCalibrationData(IEnumerable<CalibrationItem> calibrationItems)
        {
            if (calibrationItems == null)
            {
                return;
            }

            foreach (var item in calibrationItems)
            {
                // Items for other boards, and keys the map does not know, are skipped without a
                // trace. A key that the map knows but that no component dictionary holds makes
                // GetComponent throw NotImplementedException, which ends the import partway
                // through.
                if (item.BoardNumber == BoardNumber && MapBase.ContainsKey(item.Key))
                {
                    // Calibration items are keyed by the logical map key, so it is resolved to the
                    // component's dictionary name before the lookup.
                    var component = GetComponent(MapBase.GetMapItemValue(item.Key));
                    var calComponent = component as ICalibration<double>;
                    if (calComponent != null)
                    {
                        // Each value is applied first and then committed with LoadSetpoint. Gain
                        // comes before Zero. Components that do not expose ICalibration<double>
                        // are logged and left unchanged.
                        calComponent.Gain.SetValue(item.Gain);
                        calComponent.Gain.LoadSetpoint();
                        calComponent.Zero.SetValue(item.Zero);
                        calComponent.Zero.LoadSetpoint();
                    }
                    else
                    {
                        DebugLog.WriteToLog(_LogDirectory,
                               string.Format("{0} - Calibration failed to load.", item.Key), "", false);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        private void LoadSettings()
        {
            var serializer = new BelradorFileSerializationHelper<SettingsCollection>();
            var result = serializer.Deserialize(SettingsFileName);
            if (!result.WasSuccessful)
            {
                return;
            }

            // Only entries whose BoardNumber equals this board are applied. A settings file copied
            // from another board therefore has no effect.
            foreach (var item in result.DeserializedModel.Settings)
            {
                if (item.BoardNumber == BoardNumber)
                {
                    try
                    {
                        // Each setting name is applied as a property of this board through
                        // reflection, so a name must match a property exactly, as with
                        // "InverseGCReady" or "CommFailCountThreshold". Unknown names and values
                        // of the wrong type are dropped one at a time, without stopping the other
                        // settings.
                        ReflectionHelper.SetPropertyValue(this, item.Name, item.Value);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // This enforces a floor of 2 whatever the file holds. A stored 0 or 1 becomes 2, and a
            // stored 5 is kept.
            if (CommFailCountThreshold < 2)
            {
                CommFailCountThreshold = 2;
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the PressureSensor object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void PressureSensor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_LinkedComponents.Count == 0)
            {
                return;
            }

            if (sender is PressureSensor)
            {
                var sensor = sender as PressureSensor;

                if (_LinkedComponents.ContainsKey(sensor.Name))
                {
                    var virtualName = _LinkedComponents[sensor.Name];
                    // As with analog ins, pressure sensors mirror one way only, and only onto
                    // another pressure sensor.
                    if (_PressureSensors.ContainsKey(virtualName))
                    {
                        var virutalSensor = GetPressureSensor(_LinkedComponents[sensor.Name]);

                        virutalSensor.Zero.SetValue(sensor.Zero.Value);
                        virutalSensor.Gain.SetValue(sensor.Gain.Value);
                        virutalSensor.SetValue(sensor.DAC);
                    }
                }
            }
        }
        /// <summary>
        /// Sets the value of the analog out component from the solenoid.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        private void SetAnalogOutFromSolenoid(object component, bool value)
        {
            if (component is AnalogOut)
            {
                ((IComponentSetValue<bool>)(component as AnalogOut)).SetValue(value);
            }
        }

        /// <summary>
        /// Sets the value of the analog out component from the temperature zone.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="value">The value.</param>
        private void SetAnalogOutFromTemperatureZone(object component, double value)
        {
            if (component is AnalogOut)
            {
                IComponentSetValue<bool> analogOut = component as AnalogOut;
                if (value == double.MaxValue)
                {
                    analogOut.SetValue(true);
                }
                else if (value == double.MinValue)
                {
                    analogOut.SetValue(false);
                }
            }
        }

        /// <summary>
        /// Sets the value of the solenoid from the analog out component.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="value">The value.</param>
        private void SetSolenoidFromAnalogOut(object component, byte value)
        {
            if (component is Solenoid)
            {
                IComponentSetValue<bool> solenoid = component as Solenoid;
                if (value == byte.MaxValue)
                {
                    solenoid.SetValue(true);
                }
                else if (value == byte.MinValue)
                {
                    solenoid.SetValue(false);
                }
            }
        }

        /// <summary>
        /// Sets the value of the solenoid from the temperature zone.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="value">The value.</param>
        private void SetSolenoidFromTemperatureZone(object component, double value)
        {
            if (component is Solenoid)
            {
                IComponentSetValue<bool> solenoid = component as Solenoid;
                if (value == double.MaxValue)
                {
                    solenoid.SetValue(true);
                }
                else if (value == double.MinValue)
                {
                    solenoid.SetValue(false);
                }
            }
        }

        /// <summary>
        /// Sets the value of the temperature zone form the analog out component.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="value">The value.</param>
        private void SetTemperatureZoneFromAnalogOut(object component, byte value)
        {
            if (component is TemperatureZone)
            {
                var tempZone = component as ITemperatureZone<bool>;
                // Any byte other than 255 turns the zone off and sets heater max to 0, so a
                // partial analog output such as 128 counts as off.
                if (value == byte.MaxValue)
                {
                    tempZone.Controller.SetHeaterMax(byte.MaxValue);
                    ((IComponentSetValue<bool>)tempZone.Controller).SetValue(true);
                }
                else
                {
                    tempZone.Controller.SetHeaterMax(byte.MinValue);
                    ((IComponentSetValue<bool>)tempZone.Controller).SetValue(false);
                }
            }
        }

        /// <summary>
        /// Sets the value of the temperature zone from the solenoid.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        private void SetTemperatureZoneFromSolenoid(object component, bool value)
        {
            if (component is TemperatureZone)
            {
                var tz = component as ITemperatureZone<bool>;
                // Heater max is forced to 255 on every solenoid change, including when switching
                // off. The on/off state alone is then carried by the controller value.
                tz.Controller.SetHeaterMax(byte.MaxValue);
                ((IComponentSetValue<bool>)tz.Controller).SetValue(value);
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the Solenoid object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Solenoid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_LinkedComponents.Count == 0)
            {
                return;
            }

            // As with analog outs, only "Value" changes are mirrored, and the link is followed
            // both ways.
            if (e.PropertyName == "Value")
            {
                var solenoid = sender as Solenoid;

                if (_LinkedComponents.ContainsKey(solenoid.Name))
                {
                    var virtualComponentName = _LinkedComponents[solenoid.Name];
                    if (_Solenoids.ContainsKey(virtualComponentName))
                    {
                        GetSolenoid(virtualComponentName).SetValue(solenoid.Value);
                    }
                    else
                    {
                        var comp = GetComponent(virtualComponentName);
                        if (comp is AnalogOut)
                        {
                            SetAnalogOutFromSolenoid(comp, solenoid.Value);
                        }
                        else if (comp is TemperatureZone)
                        {
                            SetTemperatureZoneFromSolenoid(comp, solenoid.Value);
                        }
                    }
                }
                else if (_LinkedComponents.ContainsValue(solenoid.Name))
                {
                    foreach (var item in _LinkedComponents)
                    {
                        if (item.Value != solenoid.Name)
                        {
                            continue;
                        }
                        if (_Solenoids.ContainsKey(item.Key))
                        {
                            GetSolenoid(item.Key).SetValue(solenoid.Value);
                        }
                        else
                        {
                            var comp = GetComponent(item.Key);
                            if (comp is AnalogOut)
                            {
                                SetAnalogOutFromSolenoid(comp, solenoid.Value);
                            }
                            else if (comp is TemperatureZone)
                            {
                                SetTemperatureZoneFromSolenoid(comp, solenoid.Value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes the virtual component events.
        /// </summary>
        private void SubscribeVirtualComponentEvents()
        {
            // The set of handlers here must match UnsubscribeVirtualComponentEvents exactly. A
            // handler added on one side only would stay attached after disabling or disposal.
            foreach (var solenoid in _Solenoids)
            {
                solenoid.Value.PropertyChanged += Solenoid_PropertyChanged;
            }

            foreach (var analogOut in _AnalogOuts)
            {
                analogOut.Value.PropertyChanged += AnalogOuts_PropertyChanged;
            }

            // Temperature zones raise typed events rather than PropertyChanged. This covers
            // setpoint, heater max and thermocouple readings.
            foreach (var temperatureZone in _TemperatureZones)
            {
                temperatureZone.Value.SetpointChanged += Heater_SetpointChanged;
                temperatureZone.Value.HeaterMaxChanged += Heater_HeaterMaxChanged;
                temperatureZone.Value.ThermoCoupleChanged += ThermoCouple_ValueChanged;
            }

            foreach (var pressureSensor in _PressureSensors)
            {
                pressureSensor.Value.PropertyChanged += PressureSensor_PropertyChanged;
            }

            foreach (var analogIn in _AnalogIns)
            {
                analogIn.Value.PropertyChanged += AnalogIn_PropertyChanged;
            }
        }

        /// <summary>
        /// Determines whether the specified component if supported.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <exception cref="System.Exception">
        /// {0} unsupported component for virtual component.
        /// </exception>
        private void SupportedVirtualComponent(object component)
        {
            if (component is Solenoid)
            {
                return;
            }
            if (component is AnalogIn)
            {
                return;
            }
            if (component is TemperatureZone)
            {
                return;
            }
            if (component is PressureSensor)
            {
                return;
            }
            if (component is AnalogOut)
            {
                return;
            }
            // The message casts to IComponentBase. This works for every component taken from the
            // dictionaries, since all of them are constrained to that interface.
            throw new Exception(string.Format("{0} unsupported component for virtual component.", (component as IComponentBase).Name));
        }

        /// <summary>
        /// Tests the virtual components.
        /// </summary>
        private void TestVirtualComponents()
        {
        }

        /// <summary>
        /// Handles the ValueChanged for the ThermoCouple object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="value">The new thermocouple value.</param>
        private void ThermoCouple_ValueChanged(object sender, double value)
        {
            if (_LinkedComponents.Count == 0)
            {
                return;
            }

            if (sender is ThermoCouple)
            {
                var thermo = sender as ThermoCouple;
                if (_LinkedComponents.ContainsKey(thermo.Name))
                {
                    var virtualComp = _LinkedComponents[thermo.Name];
                    if (_TemperatureZones.ContainsKey(virtualComp))
                    {
                        // The thermocouple reading becomes the virtual zone's value. This makes a
                        // virtual zone read back the real zone's measured temperature.
                        GetTemperatureZone(_LinkedComponents[thermo.Name]).SetValue(thermo.Value);
                    }
                }
                else if (_LinkedComponents.ContainsValue(thermo.Name))
                {
                    foreach (var item in _LinkedComponents)
                    {
                        if (item.Value != thermo.Name)
                        {
                            continue;
                        }
                        if (_TemperatureZones.ContainsKey(item.Key))
                        {
                            GetTemperatureZone(item.Key).SetValue(thermo.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes the virtual component events.
        /// </summary>
        private void UnsubscribeVirtualComponentEvents()
        {
            foreach (var solenoid in _Solenoids)
            {
                solenoid.Value.PropertyChanged -= Solenoid_PropertyChanged;
            }

            foreach (var analogOut in _AnalogOuts)
            {
                analogOut.Value.PropertyChanged -= AnalogOuts_PropertyChanged;
            }

            foreach (var temperatureZone in _TemperatureZones)
            {
                temperatureZone.Value.SetpointChanged -= Heater_SetpointChanged;
                temperatureZone.Value.HeaterMaxChanged -= Heater_HeaterMaxChanged;
                temperatureZone.Value.ThermoCoupleChanged -= ThermoCouple_ValueChanged;
            }

            foreach (var pressureSensor in _PressureSensors)
            {
                pressureSensor.Value.PropertyChanged -= PressureSensor_PropertyChanged;
            }

            foreach (var analogIn in _AnalogIns)
            {
                analogIn.Value.PropertyChanged -= AnalogIn_PropertyChanged;
            }
        }

        #endregion Methods

        #region IDisposable Support

        private bool disposedValue = false;

        /// <summary>
        /// There is no finalizer, so event handlers and zones are released only if Dispose is
        /// called.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Handlers are detached only if they were attached. Otherwise the -= would
                    // simply do nothing.
                    if (IsVitualComponentsEnabled)
                    {
                        UnsubscribeVirtualComponentEvents();
                    }
                    // This board owns its temperature zones and disposes them. Other component
                    // types are not disposed here.
                    foreach (var item in _TemperatureZones)
                    {
                        item.Value.Dispose();
                    }
                }
                // The flag stops a second Dispose from disposing the zones again.
                disposedValue = true;
            }
        }

        #endregion IDisposable Support
    }

    #endregion Class
}
