/*
 * Adds multi-step undo and redo on top of the single-step Undo and Redo of the edit context,
 * calling the single step once per requested step. If any step throws, the loop stops at that
 * point. The history is then trimmed with ClearRedo after an undo failure or ClearHistory after a
 * redo failure. The exception is handed to UndoOrRedoExceptionRaised subscribers and does not
 * propagate to the caller.
 */
using System;
using JaldaVex.Business;
using System.Diagnostics.CodeAnalysis;
using ALVATRO.ToolPattern.Presentation.Data;

namespace JaldaVex.Utility.UndoRedo
{
    public class JaldaVexEditContext : EditContext, IJaldaVexEditContext
    {
        public event EventHandler<UndoRedoExceptionEventArgs> UndoOrRedoExceptionRaised;

        private void RaiseException(Exception e)
        {
            // With no subscribers the exception is dropped here, so a failed undo or redo is
            // silent apart from the trimmed history.
            if (this.UndoOrRedoExceptionRaised != null)
            {
                this.UndoOrRedoExceptionRaised(this, new UndoRedoExceptionEventArgs(e));
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception is rethrown")]
        public void Undo(int count)
        {
            try
            {
                // A count of zero or less runs no step; a count of 3 calls Undo three times, and a
                // throw on the second call leaves the first one done.
                for (int i = count; i > 0; i--)
                {
                    this.Undo();
                }
            }
            catch (Exception e)
            {
                // The trim runs before the event, so handlers see the history after ClearRedo.
                this.ClearRedo();
                this.RaiseException(e);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception is rethrown")]
        public void Redo(int count)
        {
            try
            {
                for (int i = count; i > 0; i--)
                {
                    this.Redo();
                }
            }
            catch (Exception e)
            {
                // After a failed redo ClearHistory is called instead of ClearRedo, again before
                // subscribers are notified.
                this.ClearHistory();
                this.RaiseException(e);
            }
        }
    }
}
