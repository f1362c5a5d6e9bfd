namespace MELSALIO.Common.Interface.EventArgs
{
    /// <summary>
    /// Base of every argument carried by an event (IEvent.EventArgs) or passed to a file step;
    /// receivers test for the derived interface they expect.
    /// </summary>
    public interface IEventArgs
    {
    }
}
