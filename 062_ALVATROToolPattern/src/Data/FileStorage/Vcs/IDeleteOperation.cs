/*
 * Declares the settings a version-control delete operation carries, alongside inherited
 * credentials, before Execute runs.
 */
namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    public interface IDeleteOperation : IRemoteVcsOperation
    {
        bool Force { get; set; }
        bool AutoCommit { get; set; }
        string Message { get; set; }
    }
}
