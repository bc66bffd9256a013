/*
 * Names the auxiliary add-on choices: none, a fan unit or an oven unit.
 */
namespace TalreBex.Infrastructure.Enums
{
    public enum AuxConfiguration
    {
        None,
        E3108Fan,
        E3112Oven
    }
}
