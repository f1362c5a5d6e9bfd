namespace ALVATRO.ToolPattern.Data.FileStorage.Vcs
{
    /// <summary>
    /// Listener registered on a checkin operation.
    /// </summary>
    public abstract class CheckinListener
    {
    }
}
