/*
 * Exposes a read-only name for an event manager.
 */
namespace MELSALIO.Common.Interface.Helper
{
    public interface ICustomEventManagerProperties
    {
        string EventManagerName { get; }
    }
}
