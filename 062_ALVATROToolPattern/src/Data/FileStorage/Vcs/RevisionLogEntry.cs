namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// One entry of the revision log returned by a log operation.
    /// </summary>
    public class RevisionLogEntry
    {
    }
}
