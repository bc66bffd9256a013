/*
 * Group controller reading two virtual solenoids as plain bools, not components.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IVirtualSolenoids : IGroupController
    {
        bool VirtualSolenoid1 { get; }

        bool VirtualSolenoid2 { get; }
    }
}
