/*
 * Base contract giving each data model a settable file hash and version string.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model
{
    public interface IDataModel
    {
        string FileHash { get; set; }
        string Version { get; set; }
    }
}
