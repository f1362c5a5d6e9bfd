/*
 * Lists two lock management modes, Standalone and Distributed.
 */
namespace ALVATRO.ToolPattern.Data.Locks
{
    public enum LockManagement
    {
        Standalone,
        Distributed
    }
}
