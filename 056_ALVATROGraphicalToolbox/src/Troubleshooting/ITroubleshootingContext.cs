namespace ALVATRO.GraphicalToolbox.Troubleshooting
{
    using ALVATRO.ToolPattern.ComponentModel;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Data;
    using ALVATRO.GraphicalToolbox.Troubleshooting.States;
    using ALVATRO.ToolPattern.Logging;
    using System;

    /// <summary>
    /// Represents troubleshooting execution context.
    /// </summary>
    public interface ITroubleshootingContext
    {
        /// <summary>
        /// Represents event called when the handling of a state begins.
        /// </summary>
        event EventHandler<EventArgs<StateProgressInfo>> BeginHandleState;

        /// <summary>
        /// Represents event called when the handling of a state ends.
        /// </summary>
        event EventHandler<EventArgs<StateProgressInfo>> EndHandleState;

        /// <summary>
        /// Represents event called when the execution of this context ends.
        /// </summary>
        event EventHandler EndExecuteContext;

        /// <summary>
        /// Gets or sets troubleshooting state.
        /// </summary>
        ITroubleshootingState State { get; set; }

        /// <summary>
        /// Gets or sets the troubleshooting report.
        /// </summary>
        ITroubleshootingReport Report { get; set; }

        /// <summary>
        /// Executes the work items.
        /// </summary>
        void Execute();

        /// <summary>
        /// Cancels the execution of the work items.
        /// </summary>
        void CancelExecute();
    }
}
