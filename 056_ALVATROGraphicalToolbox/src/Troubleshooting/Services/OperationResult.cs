namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    /// <summary>
    /// The outcome of one troubleshooting state: its status and the messages it leaves with.
    /// </summary>
    public class OperationResult
    {
        public OperationResult(OperationStatus status, string infoMessage, string errorMessage)
        {
            Status = status;
            InfoMessage = infoMessage;
            ErrorMessage = errorMessage;
        }

        public OperationStatus Status { get; private set; }

        /// <summary>
        /// The message shown for the step once it has run.
        /// </summary>
        public string InfoMessage { get; private set; }

        /// <summary>
        /// The error text of a failed step; null when the step succeeded.
        /// </summary>
        public string ErrorMessage { get; private set; }
    }
}
