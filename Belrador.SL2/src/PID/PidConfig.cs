namespace Belrador.SL2.PID
{
    /// <summary>
    /// Describes the PID configuration for this instance.
    /// </summary>
    public class PidConfig
    {
        #region Constants
        /// <summary>
        /// Default lower output limit, in percent.
        /// </summary>
        private const double PERCENT_MIN = 0;
        /// <summary>
        /// Default upper output limit, in percent.
        /// </summary>
        private const double PERCENT_MAX = 100;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new <see cref="PidConfig"/> stores the parameters in this instance's properties.
        /// </summary>
        /// <param name="isEnabled">Indicates the PID Control is enabled.</param>
        /// <param name="gainProportional">Proportional Gain.</param>
        /// <param name="gainIntegral">Integral Gain.</param>
        /// <param name="gainDerivative">Derivative Gain.</param>
        /// <param name="outputMax">Maximum Output Limit.</param>
        /// <param name="outputMin">Minimum Output Limit.</param>
        public PidConfig(bool isEnabled, double gainProportional,
            double gainIntegral, double gainDerivative,
            double outputMax = PidConfig.PERCENT_MAX, double outputMin = PidConfig.PERCENT_MIN)
        {
            // Values are stored as given; no range checks are made, so OutputMin may exceed
            // OutputMax.
            IsEnabled = isEnabled;
            GainProportional = gainProportional;
            GainIntegral = gainIntegral;
            GainDerivative = gainDerivative;
            // Defaults to 100 when omitted, giving a 0..100 percent output range.
            OutputMax = outputMax;
            OutputMin = outputMin;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Derivative Gain.
        /// </summary>
        public double GainDerivative { get; private set; }

        /// <summary>
        /// Integral Gain.
        /// </summary>
        public double GainIntegral { get; private set; }

        /// <summary>
        /// Proportional Gain.
        /// </summary>
        public double GainProportional { get; private set; }

        /// <summary>
        /// Maximum Output Limit.  Default 100 percent.
        /// </summary>
        public double OutputMax { get; private set; }

        /// <summary>
        /// Minimum Output Limit.  Default 0 percent.
        /// </summary>
        public double OutputMin { get; private set; }

        /// <summary>
        /// Indicates the PID Control is enabled or disabled.
        /// </summary>
        public bool IsEnabled { get; private set; }
        #endregion
    }
}
