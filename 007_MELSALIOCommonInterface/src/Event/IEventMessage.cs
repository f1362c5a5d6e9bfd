/*
 * Holds an event's message text and its tooltip.
 */
namespace MELSALIO.Common.Interface.Event
{
    public interface IEventMessage
    {
        string Message { get; set; }
        //resource XAML string
        string Tooltip { get; set; }
    }
}
