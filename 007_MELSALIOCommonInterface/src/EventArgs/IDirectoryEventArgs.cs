/*
 * Event arguments carrying a System.IO.DirectoryInfo.
 */
using System.IO;

namespace MELSALIO.Common.Interface.EventArgs
{
    public interface IDirectoryEventArgs : IEventArgs
    {
        DirectoryInfo Directory { get; set; }
    }
}
