using System;
using ALVATRO.ToolPattern.Presentation.Data;

namespace JaldaVex.Business
{
    /// <summary>
    /// An edit context that undoes or redoes several actions at once and reports the failures of undo and redo
    /// through an event.
    /// </summary>
    public interface IJaldaVexEditContext : IEditContext
    {
        event EventHandler<UndoRedoExceptionEventArgs> UndoOrRedoExceptionRaised;

        void Undo(int count);

        void Redo(int count);
    }

    /// <summary>
    /// The exception an undo or a redo raised.
    /// </summary>
    public class UndoRedoExceptionEventArgs : EventArgs
    {
        public UndoRedoExceptionEventArgs(Exception exception)
        {
            this.Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
