namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /// <summary>
    /// Data carried by an event.
    /// </summary>
    public interface IEventArgs
    {
    }
}
