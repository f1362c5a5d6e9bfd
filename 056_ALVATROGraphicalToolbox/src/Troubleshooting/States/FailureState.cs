namespace ALVATRO.GraphicalToolbox.Troubleshooting.States
{
    using ALVATRO.GraphicalToolbox.Troubleshooting.Services;

    /// <summary>
    /// The final state a run ends in when its report was not sent.
    /// </summary>
    public class FailureState : ITroubleshootingState
    {
        public bool IsFinalState
        {
            get { return true; }
        }

        public string StateEnteringMessage
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// A final state does no work; handling it leaves the context where it is and fails.
        /// </summary>
        public OperationResult Handle(ITroubleshootingContext context)
        {
            return new OperationResult(OperationStatus.Failure, string.Empty, string.Empty);
        }
    }
}
