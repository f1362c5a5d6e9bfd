/*
 * Event arguments with a single read-write Cancel flag that handlers can set and the raiser can
 * read back.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
    public class CancellableEventArgs : ICancellableEventArgs
    {
        public bool Cancel
        {
            get; set;
        }
    }
}
