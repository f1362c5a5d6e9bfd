/*
 * Lets the user pick an input or an output file; each select method returns a bool, and FilePath
 * is read-only here.
 */
namespace MELSALIO.PSxBuilder.Interface.Services
{
    public interface IFileSelectorService
    {
        string FilePath { get;  }

        bool SelectInputFile();

        bool SelectOutputFile();
    }
}
