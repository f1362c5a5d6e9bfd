/*
 * Lists two locking strategies, Exclusive and SharedExclusive.
 */
namespace ALVATRO.ToolPattern.Data.Locks
{
    public enum LockingStrategy
    {
        Exclusive,
        SharedExclusive
    }
}
