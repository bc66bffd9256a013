/*
 * Tests PidController with only one of its proportional, integral or derivative gains active at a
 * time, passing the elapsed time to ControlVariable. The output is clamped to 0..100.
 */
using Belrador.SL2.PID;
using System;
using Xunit;

namespace Belrador.Tests.SL2
{
    /// <summary>
    /// The PID loop a Pid temperature zone runs each board cycle (ProcessUnicard.GenerateHeater).
    /// </summary>
    public class PidControllerTests
    {
        private static readonly TimeSpan HalfSecond = TimeSpan.FromSeconds(0.5);

        /// <summary>
        /// Rows: 2 * (50 - 40) = 20; 20 * 10 = 200 is clamped to 100; 2 * (40 - 50) = -20 is
        /// clamped to 0.
        /// </summary>
        [Theory]
        [InlineData(2, 50, 40, 20)]
        [InlineData(20, 50, 40, 100)]
        [InlineData(2, 40, 50, 0)]
        public void ControlVariable_IsProportional_AndClampedToOutputRange(double gain, double setPoint, double processVariable, double expected)
        {
            var pid = new PidController(gain, 0, 0) { SetPoint = setPoint, ProcessVariable = processVariable };

            Assert.Equal(expected, pid.ControlVariable(HalfSecond));
        }

        [Fact]
        public void IntegralTerm_Accumulates_ButNotWhileProportionalSaturates()
        {
            // With integral gain 1 and an error of 10, two calls of 2 s each add up to 10 * 2 + 10
            // * 2 = 40.
            var pid = new PidController(0, 1, 0) { SetPoint = 10, ProcessVariable = 0 };
            pid.ControlVariable(TimeSpan.FromSeconds(2));

            Assert.Equal(40, pid.ControlVariable(TimeSpan.FromSeconds(2)));

            // A proportional term of 20 * 10 = 200 already saturates the output, so the integral
            // is expected to stay at 0 rather than build up.
            var saturated = new PidController(20, 1, 0) { SetPoint = 10, ProcessVariable = 0 };

            Assert.Equal(100, saturated.ControlVariable(TimeSpan.FromSeconds(2)));
            Assert.Equal(0, saturated.IntegralTerm);
        }

        [Theory]
        [InlineData(152, 0.5, 40)]
        [InlineData(150, 0, 50)]
        public void Derivative_ActsOnTheMeasuredRise(double processVariable, double seconds, double expected)
        {
            // The initializer's 150 becomes the previous reading, so setting 152 is a measured
            // rise of 2. In the second row 150 is set again, so there is no rise and also no
            // elapsed time.
            var pid = new PidController(1, 0, 2) { SetPoint = 200, ProcessVariable = 150 };
            pid.ProcessVariable = processVariable;

            // 48 proportional, less 2 * (2 / 0.5); no time since the last reading gives no derivative.
            Assert.Equal(expected, pid.ControlVariable(TimeSpan.FromSeconds(seconds)));
        }
    }
}
