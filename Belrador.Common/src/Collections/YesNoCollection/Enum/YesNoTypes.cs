/*
 * Three possible answers. Error comes first, so it is the default value.
 */
namespace Belrador.Common.Collections.YesNoCollection.Enum
{
    public enum YesNoTypes
    {
        Error,
        No,
        Yes
    }
}
