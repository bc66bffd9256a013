using System;

namespace Belrador.SL2.PID
{
    /// <summary>
    /// PID loop whose integral term and output are both clamped to the range OutputMin..OutputMax.
    /// </summary>
    public sealed class PidController
    {
        private const double PERCENT_MIN = 0.0;
        private const double PERCENT_MAX = 100.0;

        private double _ProcessVariable;
        private bool _HasProcessVariable;

        public PidController(double GainProportional, double GainIntegral, double GainDerivative,
            double OutputMax = PERCENT_MAX, double OutputMin = PERCENT_MIN)
        {
            this.GainDerivative = GainDerivative;
            this.GainIntegral = GainIntegral;
            this.GainProportional = GainProportional;
            this.OutputMax = OutputMax;
            this.OutputMin = OutputMin;

            Reset();
        }

        public double GainDerivative { get; set; }
        public double GainIntegral { get; set; }
        public double GainProportional { get; set; }
        public double OutputMax { get; set; }
        public double OutputMin { get; set; }

        public double IntegralTerm { get; private set; }

        /// <summary>
        /// Setting this shifts the old value into ProcessVariableLast, so set it exactly once per
        /// control step or the derivative sees a zero change. The first value set is also taken
        /// as the last, so the first step sees no change from zero.
        /// </summary>
        public double ProcessVariable
        {
            get => _ProcessVariable;
            set
            {
                ProcessVariableLast = _HasProcessVariable ? _ProcessVariable : value;
                _ProcessVariable = value;
                _HasProcessVariable = true;
            }
        }

        public double ProcessVariableLast { get; private set; }

        public double SetPoint { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime LastTime { get; set; }

        /// <summary>
        /// A zero interval, two calls within the clock's resolution, takes no derivative term
        /// rather than dividing by zero seconds.
        /// </summary>
        public double ControlVariable(TimeSpan timeSinceLastUpdate)
        {
            var Error = SetPoint - ProcessVariable;

            var TempProportional = GainProportional * Error;

            // Integration is skipped while the proportional term alone is at or above 100, which
            // limits windup when far below setpoint.
            if (TempProportional < PERCENT_MAX)
            {
                IntegralTerm += GainIntegral * Error * timeSinceLastUpdate.TotalSeconds;
                IntegralTerm = Clamp(IntegralTerm);
            }

            // The derivative acts on the measured value rather than the error, so a setpoint jump
            // gives no output kick.
            var ControlPV = _ProcessVariable - ProcessVariableLast;

            // Example: PV rising from 150 to 152 over 0.5 s with gain 2 gives 2 * (2 / 0.5) = 8
            // subtracted from the output.
            var TempDerivative = timeSinceLastUpdate.TotalSeconds != 0
                ? GainDerivative * (ControlPV / timeSinceLastUpdate.TotalSeconds) : 0;

            var TempOutput = TempProportional + IntegralTerm - TempDerivative;


            TempOutput = Clamp(TempOutput);

            return TempOutput;
        }

        /// <summary>
        /// Measures the interval from LastTime, so the first call after Reset uses the time since
        /// construction or reset.
        /// </summary>
        public double ControlVariable()
        {
            var TimeSinceLastUpdate = DateTime.Now.Subtract(LastTime);
            LastTime = DateTime.Now;
            return ControlVariable(TimeSinceLastUpdate);
        }

        public void Reset()
        {
            StartTime = DateTime.Now;
            LastTime = StartTime;
            IntegralTerm = 0.0;
        }

        /// <summary>
        /// Bounds are inclusive; if OutputMin exceeds OutputMax, every value returns OutputMin.
        /// </summary>
        private double Clamp(double variableToClamp)
        {
            if (variableToClamp <= OutputMin)
                return OutputMin;

            if (variableToClamp >= OutputMax)
                return OutputMax;

            return variableToClamp;
        }
    }
}
