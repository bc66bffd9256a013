namespace TalreBex.Infrastructure.Interfaces
{
    internal interface IStartButton
    {
        /// <summary>
        /// IsStartButton is followed by Unicard managed code to determine
        /// if the start button has been pressed.
        /// </summary>
        bool IsStartButtonPressed { get; }
        /// <summary>
        /// Raw DAC reading behind the start button state.
        /// </summary>
        double StartButtonDAC { get; }
    }
}
