/*
 * Context handed to OnEventDelegate callbacks, telling whether the event is raised.
 */
namespace MELSALIO.Common.Interface.EventArgs
{
    public interface IEventContextEventArgs : IEventArgs
    {
        bool IsRaised { get; }
    }
}
