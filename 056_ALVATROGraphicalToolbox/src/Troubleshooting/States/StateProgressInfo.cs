namespace ALVATRO.GraphicalToolbox.Troubleshooting.States
{
    using ALVATRO.GraphicalToolbox.Troubleshooting.Services;

    /// <summary>
    /// Progress of a troubleshooting run, sent when a state begins and ends.
    /// </summary>
    public class StateProgressInfo
    {
        public OperationStatus Status { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The error text of a failed state.
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// The share of the run done, in percent.
        /// </summary>
        public double Progress { get; set; }
    }
}
