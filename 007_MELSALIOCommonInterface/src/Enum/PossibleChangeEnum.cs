/*
 * Change status of a tracked element. Unchanged is 0 and so is the default value.
 */
namespace MELSALIO.Common.Interface.Enum
{
    public enum PossibleChangeEnum
    {
        Unchanged = 0,
        Added = 1,
        Removed = 2,
        Modified = 3
    }
}
