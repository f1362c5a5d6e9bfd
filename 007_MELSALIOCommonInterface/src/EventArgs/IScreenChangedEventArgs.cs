/*
 * Event arguments naming a screen, readable and settable.
 */
namespace MELSALIO.Common.Interface.EventArgs
{
    public interface IScreenChangedEventArgs : IEventArgs
    {
        string ScreenName { get; set; }
    }
}
