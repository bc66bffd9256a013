/*
 * Error is the zero default. The last two values, Canister1_4LREV2 and Canister100mL, are absent
 * from VolumeOptions.
 */
namespace Belrador.Common.Enums
{
    public enum VolumeTypes
    {
        Error,
        Canister450mL,
        Canister600mL,
        Canister1L,
        Canister1_4L,
        Canister2_7L,
        Canister3_2L,
        Canister6L,
        Canister15L,
        Custom,
        Canister1_4LREV2,
        Canister100mL

    }
}
