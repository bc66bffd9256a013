/*
 * Builds and starts the E3100 Unicard controller. The constructor passes the controller parameters
 * to the base class, then Initialize sets output inversion, applies zone and pressure-sensor
 * settings, creates the device-group wrappers around this controller and finally calls Start.
 * Temperature-zone hardware settings come from the default configuration file, but the
 * TemperatureZones wrapper receives the aux configurations from the startup parameters.
 */
using Belrador.MVVM.Models;
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Models;
using TalreBex.Modules.Configuration.ViewModels;
using TalreBex.Startup;
using System;

namespace TalreBex.Models.Instruments.E3100
{
    internal sealed class Instrument3100
        : Belrador.SL2.Controllers.UnicardController<E3100Map>
        , IRefreshable
    {
        #region Constructors

        internal Instrument3100(I3100StartupParameters parameters) : base(parameters.E3100ControllerParameters)
        {
            // All setup, including Start, runs from the constructor, so a constructed
            // Instrument3100 has already been started.
            Initialize(parameters);
        }


        #endregion Constructors

        #region Properties Classes

        internal Fans Fans { get; private set; }

        internal LEDs LEDs { get; private set; }

        internal PressureSensors PressureSensors { get; private set; }

        internal TemperatureZones TemperatureZones { get; private set; }

        internal Valves Valves { get; private set; }

        internal GCStart GCStart { get; private set; }

        internal AnalogIns AnalogIns { get; private set; }

        #endregion Properties Classes

        #region Methods

        private void Initialize(I3100StartupParameters startupParameters)
        {
            // Both inversion flags are set before Start, so they are in place when the controller
            // begins running.
            SetIsSolenoidsInversed(true);
            SetInverseGCReady(true);

            Modules.Configuration.Models.ConfigurationModel defaultConfig;
            // The view model is disposed when the using block ends, so the clone is taken inside
            // it. Because the clone is shallow, defaultConfig may share nested objects with the
            // disposed view model's model.
            using (ConfigurationViewModel viewModel = new())
            {
                viewModel.LoadDefaultFile();

                defaultConfig = viewModel.ShallowCloneOfUnderLyingModel();
            }

            ConfigureTemperatureZones(defaultConfig);

            ConfigurePressureSensors();

            // Each wrapper takes this controller. They are created after the zone and sensor
            // configuration and before Start.
            Valves = new(this);
            Fans = new(this, defaultConfig);
            PressureSensors = new(this);
            LEDs = new(this);
            GCStart = new(this);
            TemperatureZones = new(this, startupParameters.Configuration.Aux1Configuration, startupParameters.Configuration.Aux2Configuration);

            Start();
        }

        private void ConfigurePressureSensors()
        {
            // Replaces the conversion for the sensor named "MTorrSensor" with ((5000 × x / 4096) /
            // 5 + 0.5) × 5. For example, x = 4096 gives 5000 / 5 = 1000, plus 0.5 = 1000.5, times
            // 5 = 5002.5; x = 0 gives 2.5.
            ConfigurePressureSensor("MTorrSensor")
                .SetCustomCalculate((x) => (((5000 * (x / 4096) / 5) + .5) * 5));
        }

        /// <summary>
        /// Sets the TemperatureZone values from the provided configuration
        /// </summary>
        /// <param name="config"></param>
        private void ConfigureTemperatureZones(Modules.Configuration.Models.ConfigurationModel config)
        {
            // For each aux zone only the fan and oven configurations are handled; any other value
            // leaves that zone's type, heater maximum and setpoint unchanged.
            if (config.Aux1Configuration.Equals(AuxConfiguration.E3108Fan))
            {
                ConfigureTemperatureZone("Aux1")
                    .SetTemperatureZoneType(Belrador.SL2.Enums.TemperatureZoneTypes.TECFan);

                _ = GetTemperatureZone("Aux1")
                    .Controller
                    .SetHeaterMax(255);

                // The fan branch sets a boolean setpoint of false on the valve form of the zone
                // (isValve: true). The oven branch instead sets a numeric setpoint of 30 on the
                // regular zone.
                _ = GetTemperatureZone(isValve: true, "Aux1")
                    .Controller
                    .SetSetpoint(false);
            }
            else if (config.Aux1Configuration.Equals(AuxConfiguration.E3112Oven))
            {
                ConfigureTemperatureZone("Aux1")
                    .SetTemperatureZoneType(Belrador.SL2.Enums.TemperatureZoneTypes.Oven);

                _ = GetTemperatureZone("Aux1")
                    .Controller
                    .SetHeaterMax(255);

                _ = GetTemperatureZone("Aux1")
                    .Controller
                    .SetSetpoint(30);
            }

            if (config.Aux2Configuration.Equals(AuxConfiguration.E3108Fan))
            {
                ConfigureTemperatureZone("Aux2")
                    .SetTemperatureZoneType(Belrador.SL2.Enums.TemperatureZoneTypes.TECFan);

                _ = GetTemperatureZone("Aux2")
                    .Controller
                    .SetHeaterMax(255);

                _ = GetTemperatureZone(isValve: true, "Aux2")
                    .Controller
                    .SetSetpoint(false);
            }
            else if (config.Aux2Configuration.Equals(AuxConfiguration.E3112Oven))
            {
                ConfigureTemperatureZone("Aux2")
                    .SetTemperatureZoneType(Belrador.SL2.Enums.TemperatureZoneTypes.Oven);

                _ = GetTemperatureZone("Aux2")
                    .Controller
                    .SetHeaterMax(255);

                _ = GetTemperatureZone("Aux2")
                    .Controller
                    .SetSetpoint(30);
            }
        }

        /// <summary>
        /// Updates all sensors and other non-HMI device status
        /// </summary>
        public override void Refresh()
        {
            RefreshIsCommunicating();

            TemperatureZones.Refresh();
            Valves.Refresh();

            base.Refresh();
        }

        #endregion Methods
    }
}
