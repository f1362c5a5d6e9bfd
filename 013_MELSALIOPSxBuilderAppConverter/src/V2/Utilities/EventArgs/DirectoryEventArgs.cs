/*
 * Event arguments carrying a directory built from a path string; the DirectoryInfo is only
 * constructed, so the directory need not exist.
 */
using System.IO;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
    public class DirectoryEventArgs : IDirectoryEventArgs, IEventArgs
    {
        #region Properties

        public DirectoryInfo Directory
        {
            get;
            set;
        }
        #endregion

        #region Constructors

        public DirectoryEventArgs(string path)
        {
            Directory = new DirectoryInfo(path);
        }

        #endregion
    }
}
