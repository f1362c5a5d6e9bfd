/*
 * Event arguments carrying a file, as the IFileProcessing methods take.
 */
using System.IO;

namespace MELSALIO.Common.Interface.EventArgs
{
    public interface IFileEventArgs : IEventArgs
    {
        FileInfo File { get; set; }
    }
}
