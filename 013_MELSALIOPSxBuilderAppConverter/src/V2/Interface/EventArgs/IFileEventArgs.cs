/*
 * Event arguments carrying a file as a settable FileInfo, so a handler may replace it.
 */
using System.IO;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IFileEventArgs : IEventArgs
    {
        FileInfo File { get; set; }
    }

    /*************************************************/
}
