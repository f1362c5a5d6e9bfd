/*
 * Lists the lock kinds None, Read and Write.
 */
namespace ALVATRO.ToolPattern.Data.Locks
{
    public enum LockType
    {
        None,
        Read,
        Write
    }
}
