/*
 * Duration markers: -1 for an event with no time limit and 0 for a one-shot event.
 */
namespace MELSALIO.Common.Interface.Event
{
    public enum EventDuration
    {
        InfiniteDuration = -1,
        OneShot = 0
    }
}
