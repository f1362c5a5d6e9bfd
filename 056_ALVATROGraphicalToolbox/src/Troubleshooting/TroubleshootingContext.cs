using System;
using ALVATRO.GraphicalToolbox.Troubleshooting.Data;
using ALVATRO.GraphicalToolbox.Troubleshooting.Services;
using ALVATRO.GraphicalToolbox.Troubleshooting.States;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.GraphicalToolbox.Troubleshooting
{
    /// <summary>
    /// Troubleshooting context.
    /// </summary>
    public class TroubleshootingContext : ITroubleshootingContext
    {
        #region Private fields

        /// <summary>
        /// Created on first read of Report, so callers never see null unless null is assigned
        /// through the setter.
        /// </summary>
        private ITroubleshootingReport report;
        /// <summary>
        /// Only set by CancelExecute. It is checked once per loop pass, so the state already
        /// running finishes first.
        /// </summary>
        private bool cancelExecute;

        #endregion 

        #region Public events

        /// <summary>
        /// Event raised when the state begins to be executed.
        /// </summary>
        public event EventHandler<EventArgs<StateProgressInfo>> BeginHandleState;

        /// <summary>
        /// Event raised when the state ends to be executed.
        /// </summary>
        public event EventHandler<EventArgs<StateProgressInfo>> EndHandleState;

        /// <summary>
        /// Event raised when the context ends to be executed.
        /// </summary>
        public event EventHandler EndExecuteContext;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the troubleshooting state.
        /// </summary>
        /// <value>The troubleshooting state.</value>
        public ITroubleshootingState State { get; set; }

        /// <summary>
        /// Gets the report.
        /// </summary>
        public ITroubleshootingReport Report
        {
            get
            {
                // Lazy creation lets states read and fill the report without anyone setting it
                // first.
                if (report == null)
                {
                    report = new TroubleshootingReport();
                }
                return report;
            }
            // Assigning null makes the next read create a fresh, empty report.
            set
            { report = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// First constructor with parameters.
        /// </summary>
        /// <param name="state">The troubleshooting state.</param>
        public TroubleshootingContext(ITroubleshootingState state)
        {
            // Execute dereferences State without checking it, so a null state is refused here.
            Requires.NotNull(state, "state");

            State = state;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes the troubleshooting context.
        /// </summary>
        public void Execute()
        {
          
            // Counts handled states; it only feeds the progress value.
            int handledStates = 0;
            // Each Handle call is expected to move State on. If it does not, the loop repeats the
            // same state until it is cancelled.
            while (!State.IsFinalState && !cancelExecute)
            {
                // Sent before Handle runs, so the entering message of the current state is shown
                // while it works.
                InvokeBeginHandleState(new EventArgs<StateProgressInfo>(new StateProgressInfo { Status = OperationStatus.Success, Message = State.StateEnteringMessage }));
                var result = State.Handle(this);
                InvokeEndHandleState(new EventArgs<StateProgressInfo>(new StateProgressInfo
                  {
                      Status = result.Status,
                      ErrorInfo = result.ErrorMessage,
                      Message = result.InfoMessage,
                      Progress = (100 * (++handledStates)) / 3
                  }));
            }
            // End is signalled only when a final state was reached, never after a cancel.
            if (State.IsFinalState && !cancelExecute)
            {
                InvokeEndExecuteContext(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Cancels the context execution.
        /// </summary>
        public void CancelExecute()
        {
            cancelExecute = true;
        }

        /// <summary>
        /// Invokes the <see cref="BeginHandleState"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        public void InvokeBeginHandleState(EventArgs<StateProgressInfo> e)
        {
            // Copying to a local first means a handler that unsubscribes between the check and the
            // call cannot cause a null call.
            var handler = BeginHandleState;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Invokes the <see cref="EndHandleState"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        public void InvokeEndHandleState(EventArgs<StateProgressInfo> e)
        {
            var handler = EndHandleState;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Invokes the <see cref="EndExecuteContext"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        public void InvokeEndExecuteContext(EventArgs e)
        {
            var handler = EndExecuteContext;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }
}
