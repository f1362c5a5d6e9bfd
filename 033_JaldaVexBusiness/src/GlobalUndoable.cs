using System;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Data;

namespace JaldaVex.Business
{
    /// <summary>
    /// <para><see cref="GlobalUndoable"/> represents an undoable.</para>
    /// <para>That can be used by a global undoable manager.</para>
    /// </summary>
    public class GlobalUndoable : IUndoable
    {
        /// <summary>
        /// <para>Represents a global reference to a callback provider.</para>
        /// </summary>
        private readonly Action changedCallback;

        /// <summary>
        /// <para>Represents a global reference to a undo/redo participant.</para>
        /// </summary>
        private IUndoRedoParticipant participant;

        /// <summary>
        /// <para>Represents a global reference to a value that is to be commited.</para>
        /// </summary>
        private object value;

        /// <summary>
        /// <para>Constructor that initializes an <see cref="GlobalUndoable"/>.</para>
        /// </summary>
        /// <param name="action">
        /// <para>The view element that this undoable will be associated to.</para>
        /// </param>
        /// <param name="changedCallback">
        /// <para>The change callback associated to this undoable.</para>
        /// </param>
        /// <param name="participant">
        /// <para>The undo/redo participant reference for this undoable.</para>
        /// </param>
        /// <param name="value">
        /// <para>The value to commit associated to this undoable.</para>
        /// </param>
        public GlobalUndoable(IEditAction action, Action changedCallback, IUndoRedoParticipant participant, object value)
        {
            Requires.NotNull(action, "action");
            this.changedCallback = changedCallback;
            this.value = value;
            this.participant = participant;
        }

        /// <summary>
        /// <para>Constructor that initializes an <see cref="GlobalUndoable"/>.</para>
        /// </summary>
        /// <param name="action">
        /// <para>The view element that this undoable will be associated to.</para>
        /// </param>
        /// <param name="participant">
        /// <para>The undo/redo participant reference for this undoable.</para>
        /// </param>
        /// <param name="value">
        /// <para>The value to commit associated to this undoable.</para>
        /// </param>
        public GlobalUndoable(IEditAction action, IUndoRedoParticipant participant, object value)
        {
            Requires.NotNull(action, "action");
            this.changedCallback = null;
            this.value = value;
            this.participant = participant;
        }

        /// <summary>
        /// <para>Method <see cref="Batch(object, object)"/> that performs a batch of current and previous states.</para>
        /// </summary>
        /// <param name="previous">
        /// <para>Previous state reference value of this undoable.</para>
        /// </param>
        /// <param name="current">
        /// <para>Current state reference value of this undoable.</para>
        /// </param>
        /// <returns>
        /// <para>The previous state value.</para>
        /// </returns>
        public object Batch(object previous, object current)
        {
            return previous;
        }

        /// <summary>
        /// <para>Methods <see cref="Redo(object)"/> that redos an undoable operation by commiting a specific state value.</para>
        /// </summary>
        /// <param name="state">
        /// <para>The state value to commit.</para>
        /// </param>
        /// <returns>
        /// <para>The value held before the commit.</para>
        /// </returns>
        public object Redo(object state)
        {
            // The participant is told first, then the stored value swapped and observers notified,
            // so callbacks see the committed state.
            this.participant.Redo(state);
            object temp = this.value;
            this.value = state;
            this.NotifyChanged();
            return temp;
        }

        /// <summary>
        /// <para>Methods <see cref="Undo(object)"/> that undos an undoable operation by commiting a specific state value.</para>
        /// </summary>
        /// <param name="state">
        /// <para>The state value to commit.</para>
        /// </param>
        /// <returns>
        /// <para>The value held before the commit.</para>
        /// </returns>
        public object Undo(object state)
        {
            // Same order as Redo: participant, stored value, notification; the previous value is
            // returned for the reverse step.
            this.participant.Undo(state);
            object temp = this.value;
            this.value = state;
            this.NotifyChanged();
            return temp;
        }

        /// <summary>
        /// <para>Method <see cref="NotifyChanged"/> that provides a continuous method notification.</para>
        /// </summary>
        private void NotifyChanged()
        {
            if (this.changedCallback != null)
            {
                this.changedCallback();
            }
        }
    }
}
