namespace TalreBex.Infrastructure.Interfaces
{
    /// <summary>
    /// Live reading and setpoint for one oven; Id 0 marks the oven as disconnected.
    /// </summary>
    public interface IE31XXOven
    {
        /// <summary>
        /// Value holds the value of the oven process
        /// </summary>
        double Value { get; }
        
        /// <summary>
        /// Setpoint holds the setpoint value of the oven process
        /// </summary>
        double Setpoint { get; }
        
        /// <summary>
        /// When Id is set to 1 to 4 read the oven setpoints and process from modbus. If Id = 0 oven is disconnected.
        /// </summary>
        int Id { get; }
    }
}
