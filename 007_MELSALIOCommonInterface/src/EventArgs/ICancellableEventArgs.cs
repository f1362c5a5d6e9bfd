/*
 * Event arguments with a Cancel flag that handlers can read and set.
 */
namespace MELSALIO.Common.Interface.EventArgs
{
    public interface ICancellableEventArgs
    {
        bool Cancel { get; set; }
    }
}
