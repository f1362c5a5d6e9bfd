/*
 * Event arguments carrying a directory as a settable DirectoryInfo, so a handler may replace it.
 */
using System.IO;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IDirectoryEventArgs : IEventArgs
    {
        DirectoryInfo Directory { get; set; }
    }

    /*************************************************/
}
