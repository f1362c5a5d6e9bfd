/*
 * Base of the data models, carrying a file hash and a version string.
 */
namespace MELSALIO.Common.Interface.Model
{
    public interface IDataModel
    {
        string FileHash { get; set; }
        string Version { get; set; }
    }
}
