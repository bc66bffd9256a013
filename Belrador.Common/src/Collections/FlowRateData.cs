using System;

namespace Belrador.Common.Collections
{
    /// <summary>
    /// Stores the data associated with Seperately Sampled Flow Ticket
    /// </summary>
    public class FlowRateData
    {
        /// <summary>
        /// Gets or sets the Digital value (0-255) sent with the SetPointRequest command
        /// via the SerialPort.
        /// </summary>
        public byte DAC { get; set; }

        /// <summary>
        /// Gets or sets the time of the first Pressure query resulting in a DAC > 0.
        /// </summary>
        public DateTime Start { get; set; }

        /// <summary>
        /// Gets or sets the time of the last Pressure Query returning a 0 value for DAC.
        /// </summary>
        public DateTime End { get; set; }

        /// <summary>
        /// Gets or sets the duration in minutes of the sample period.
        /// </summary>
        public double TotalMinutes { get; set; }

        /// <summary>
        /// Gets or sets the total volume collected.
        /// </summary>
        public double Volume { get; set; }

        /// <summary>
        /// Gets or sets the setpoint volume for the current sample period.
        /// </summary>
        public double VolumeSetpoint { get; set; }

        /// <summary>
        /// Gets or sets the calculated flow rate based on following equation.
        /// Total Pressure Drop in Canister (Pascal) / AtmosphericPressure * Canister Volume (L) * Flow Meter Gas Correction Factor) * 60 sec.)
        /// </summary>
        public double FlowRate { get; set; }

        /// <summary>
        /// Gets or sets the avearge flow rate.
        /// </summary>
        public double AverageFlowRate { get; set; }

        /// <summary>
        /// Gets or sets the reservior pressure in Psia before starting the sample period.
        /// </summary>
        public double ReservoirInitial { get; set; }

        /// <summary>
        /// Gets or sets the resrevoir pressure after the sample period has finish.
        /// </summary>
        public double ReservoirFinal { get; set; }

        /// <summary>
        /// Gets or sets the system inital pressure which should be aproximately equal to atmosphere.
        /// (ReservoirInitial + SystemInitial) will equal sample pressure.
        /// </summary>
        public double SystemInitial { get; set; }

        /// <summary>
        /// Gets or sets the system final pressure.
        /// </summary>
        public double SystemFinal { get; set; }
    }
}
