/*
 * Sends every stored troubleshooting report by running the configured state against each one in
 * turn. For each report info listed by the storage manager, it loads the full report into Report
 * and calls State.Handle(this); the state then reads the report from this context. Any failure
 * stops the run and reaches the caller as ReportSendException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions;
using ALVATRO.GraphicalToolbox.Troubleshooting.States;
using ALVATRO.GraphicalToolbox.Troubleshooting.Data;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.GraphicalToolbox.Troubleshooting.Services;

namespace ALVATRO.GraphicalToolbox.Troubleshooting
{
    public class ReportNotifierContext : ITroubleshootingContext
    {
        #region Attributes

        /// <summary>
        /// Supplies both the list of stored reports and the full report for each entry.
        /// </summary>
        private readonly IReportStorageManager reportManager;

        #endregion

        #region Event implementation

        public event EventHandler<ALVATRO.ToolPattern.ComponentModel.EventArgs<StateProgressInfo>> BeginHandleState;

        public event EventHandler<ALVATRO.ToolPattern.ComponentModel.EventArgs<StateProgressInfo>> EndHandleState;

        public event EventHandler EndExecuteContext;

        #endregion

        #region Implementation of ITroubleshootingContext

        /// <summary>
        /// Starts as the state passed to the constructor; Execute calls Handle on whatever state
        /// this holds at the time.
        /// </summary>
        public ITroubleshootingState State { get; set; }

        /// <summary>
        /// Set just before each Handle call, so a state sees only the report currently being
        /// processed.
        /// </summary>
        public ITroubleshootingReport Report { get; set; }

        #endregion

        #region Constructors

        public ReportNotifierContext(IReportStorageManager reportManager, ITroubleshootingState reportNotifierState)
        {
            ALVATRO.ToolPattern.Requires.NotNull(reportManager, "reportManager");
            // Both dependencies are required; Requires.NotNull is applied to each.
            ALVATRO.ToolPattern.Requires.NotNull(reportNotifierState, "reportNotifierState");
            this.reportManager = reportManager;
            State = reportNotifierState;
        }

        #endregion

        #region Public methods

        [SuppressMessage("Microsoft.Design", "CA1031", Justification = "Design concern")]
        public void Execute()
        {
            try
            {
                // With no stored reports, the loop does nothing and Execute returns normally.
                foreach (ITroubleshootingReportInfo reportToSend in reportManager.Reports)
                {
                    Report = reportManager.GetReport(reportToSend);
                    OperationResult result = State.Handle(this);
                    // A Failure result becomes a NotifierException carrying the state's error
                    // message, which stops the loop. Reports handled earlier are not rolled back.
                    if (result.Status == OperationStatus.Failure)
                    {
                        throw new NotifierException(result.ErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps every exception, including the NotifierException above, so callers handle
                // one type and find the cause in InnerException.
                throw new ReportSendException("Unable to send report.", ex);
            }
        }

        public void CancelExecute()
        {
            // Cancelling is not supported; a send that has started runs until it finishes or
            // fails.
            throw new NotSupportedException();
        }

        #endregion

        #region Private methods
        private void OnBeginHandleState(ALVATRO.ToolPattern.ComponentModel.EventArgs<StateProgressInfo> stateProgressInfo)
        {
            ALVATRO.ToolPattern.Event.Raise(BeginHandleState, this, stateProgressInfo);
        }

        private void OnEndHandleState(ALVATRO.ToolPattern.ComponentModel.EventArgs<StateProgressInfo> stateProgressInfo)
        {
            ALVATRO.ToolPattern.Event.Raise(EndHandleState, this, stateProgressInfo);
        }

        private void OnEndExecuteContext()
        {
            ALVATRO.ToolPattern.Event.Raise(EndExecuteContext, this);
        }

        #endregion
    }
}
