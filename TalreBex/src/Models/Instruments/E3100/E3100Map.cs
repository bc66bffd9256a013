/*
 * Maps logical E3100 device names onto Unicard hardware components. Each property passes a
 * component identifier and its own name to the base class's SetMapItemKey, then returns the typed
 * result. The identifier comes either from the statically imported UnicardComponentNames constants
 * or from a literal such as "LED1". The class implements one interface per device group it
 * exposes, and points the base class at the current calibration and configuration folders.
 */
using TalreBex.Infrastructure.Directories;
using TalreBex.Infrastructure.Interfaces;
using static Belrador.SL2.Constants.UnicardComponentNames;

namespace TalreBex.Models.Instruments.E3100
{
    internal class E3100Map :
        Belrador.SL2.Models.Base.MapBase,
        IValves,
        IPressureSensors,
        ITemperatureZones,
        ILEDs,
        IAnalogIns,
        IGCStart
    {
        #region Other Devices

        /// <summary>
        /// Solenoids
        /// </summary>
        public bool RoughPump => SetMapItemKey<bool>(Solenoids.Solenoid1, nameof(RoughPump));

        /// <summary>
        /// Solenoids
        /// </summary>
        public bool HighVacuumPump => SetMapItemKey<bool>(Solenoids.Solenoid2, nameof(HighVacuumPump));

        /// <summary>
        /// Solenoids
        /// </summary>
        public bool Diluent => SetMapItemKey<bool>(Solenoids.Solenoid3, nameof(Diluent));

        /// <summary>
        /// The LED, GC output and analog input keys are string literals rather than constants, so a
        /// misspelling is not caught at compile time and must match the component name exactly.
        /// </summary>
        public bool IsCleaningLightOn => SetMapItemKey<bool>("LED1", nameof(IsCleaningLightOn));

        public bool IsLeakCheckLightOn => SetMapItemKey<bool>("LED2", nameof(IsLeakCheckLightOn));


        /// <summary>
        /// Instrument3100 configures a pressure sensor by the string "MTorrSensor", which matches
        /// this property's name.
        /// </summary>
        public Belrador.SL2.Models.Base.ICalibration<double> PsiaSensor => SetMapItemKey<Belrador.SL2.Models.Base.ICalibration<double>>(PressureSensors.PressureSensor1, nameof(PsiaSensor));

        public Belrador.SL2.Models.Base.ICalibration<double> MTorrSensor => SetMapItemKey<Belrador.SL2.Models.Base.ICalibration<double>>(PressureSensors.PressureSensor2, nameof(MTorrSensor));

        public bool GCStartA => SetMapItemKey<bool>("GCOut1", nameof(GCStartA));

        public bool GCStartB => SetMapItemKey<bool>("GCOut2", nameof(GCStartB));

        /// <summary>
        /// The four HiVac signals sit on analog inputs 1 to 4 in this order; HiVacController turns
        /// readings of these signals into its power, fault and RPM states.
        /// </summary>
        public Belrador.SL2.Models.Base.ICalibration<double> HiVacPower => SetMapItemKey<Belrador.SL2.Models.Base.ICalibration<double>>("AnalogIn1", nameof(HiVacPower));

        public Belrador.SL2.Models.Base.ICalibration<double> HiVacTemperatureFault => SetMapItemKey<Belrador.SL2.Models.Base.ICalibration<double>>("AnalogIn2", nameof(HiVacTemperatureFault));

        public Belrador.SL2.Models.Base.ICalibration<double> HiVacLowRPM => SetMapItemKey<Belrador.SL2.Models.Base.ICalibration<double>>("AnalogIn3", nameof(HiVacLowRPM));

        public Belrador.SL2.Models.Base.ICalibration<double> HiVacOperatingRPM => SetMapItemKey<Belrador.SL2.Models.Base.ICalibration<double>>("AnalogIn4", nameof(HiVacOperatingRPM));



        #endregion Other Devices

        #region Temperature Zones

        /// <summary>
        /// Auxiliary Temperature Zone 1
        /// </summary>
        public Belrador.SL2.Interfaces.ITemperatureZone<double> Aux1 => SetMapItemKey<Belrador.SL2.Interfaces.ITemperatureZone<double>>(TemperatureZones.TemperatureZone1, nameof(Aux1));
        /// <summary>
        /// Auxiliary Temperature Zone 2
        /// </summary>
        public Belrador.SL2.Interfaces.ITemperatureZone<double> Aux2 => SetMapItemKey<Belrador.SL2.Interfaces.ITemperatureZone<double>>(TemperatureZones.TemperatureZone2, nameof(Aux2));

        #endregion Temperature Zones


        /// <summary>
        /// Provides access to calibration files
        /// </summary>
        public override string CalibrationPath => Paths.Current.Calibration;



        /// <summary>
        /// Provides access to configuration files
        /// </summary>
        public override string SettingsPath => Paths.Current.Configuration;
    }
}
