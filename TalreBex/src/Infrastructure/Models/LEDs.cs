using TalreBex.Infrastructure.Interfaces;
using Belrador.SL2.Controllers;

namespace TalreBex.Infrastructure.Models
{
    /// <summary>
    /// Indicator lights written straight through to the controller; no value is cached here.
    /// </summary>
    internal class LEDs : ILEDs
    {
        private readonly UnicardController _UnicardController;

        internal LEDs(UnicardController controller)
        {
            _UnicardController = controller;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is cleaning light on.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is cleaning light on; otherwise, <c>false</c>.
        /// </value>
        public bool IsCleaningLightOn
        {
            get { return _UnicardController.GetLED(@"IsCleaningLightOn").Value; }
            set { _UnicardController.GetLED(@"IsCleaningLightOn").SetValue(value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is leak check light on.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is leak check light on; otherwise, <c>false</c>.
        /// </value>
        public bool IsLeakCheckLightOn
        {
            get { return _UnicardController.GetLED(@"IsLeakCheckLightOn").Value; }
            set { _UnicardController.GetLED(@"IsLeakCheckLightOn").SetValue(value); }
        }

        /// <summary>
        /// Turns the off all LEDs.
        /// </summary>
        internal void TurnOffAllLEDs()
        {
            IsCleaningLightOn = false;
            IsLeakCheckLightOn = false;
        }
    }
}
