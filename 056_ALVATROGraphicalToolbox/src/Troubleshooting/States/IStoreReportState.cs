namespace ALVATRO.GraphicalToolbox.Troubleshooting.States
{
    /// <summary>
    /// The state that stores the report locally.
    /// </summary>
    public interface IStoreReportState : ITroubleshootingState
    {
    }
}
