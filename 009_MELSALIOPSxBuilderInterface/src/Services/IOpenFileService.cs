/*
 * Opens one file, reports the outcome as a bool and exposes a read-only FilePath.
 */
namespace MELSALIO.PSxBuilder.Interface.Services
{
    public interface IOpenFileService
    {
        string FilePath { get; }
        bool OpenFile();
    }
}
