/*
 * All values except the last, Agilent7890Or8890, appear in GCTypeOptions.
 */
namespace Belrador.Common.Enums
{
    public enum GCType
    {

        Unknown,
        Agilent5890,
        Agilent,
        Shimadzu,
        Thermo,
        ThermoGCUltra,
        Varian,
        Open,
        Closed,
        Agilent7890Or8890
    }
}
