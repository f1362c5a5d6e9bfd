namespace ALVATRO.GraphicalToolbox.Troubleshooting.States
{
    /// <summary>
    /// The final state of a run that sent its report.
    /// </summary>
    public interface IFinishState : ITroubleshootingState
    {
    }
}
