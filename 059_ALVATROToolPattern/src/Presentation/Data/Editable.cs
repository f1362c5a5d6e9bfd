using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Presentation.Data
{
    /// <summary>
    /// Represents an editable wrapper for the provided value.
    /// </summary>
    /// <typeparam name="T">Type of value.</typeparam>
    public class Editable<T> : IUndoable
    {
        // readonly
        // ----------------------------------------------------------------------
        private readonly IEditAction action;
        private readonly Action changedCallback;
        private readonly IEqualityComparer<T> comparer;

        // members
        // ----------------------------------------------------------------------
        private T value;

        #region Properties
        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets or sets value.
        /// </summary>
        public T Value
        {
            get { return this.value; }
            set
            {
                // Setting an equal value records nothing and raises no callback, so repeated
                // identical assignments never grow the undo history.
                if (!this.comparer.Equals(this.value, value))
                {
                    // The old value is captured before the field changes because it is the state
                    // handed to the action and restored on undo.
                    var oldValue = this.value;
                    this.value = value;
                    this.action.Changed(this, oldValue);
                    this.NotifyChanged();
                }

            }
        }

        #endregion

        #region Constructors
        // ----------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="Editable{T}"/> class.
        /// </summary>
        /// <param name="action">Editing action.</param>
        /// <param name="changedCallback">The callback to execute when the value was changed.</param>
        /// <param name="value">Initial value.</param>
        /// <param name="comparer">The <see cref="IEqualityComparer{T}"/> to use when compare values.</param>
        public Editable(IEditAction action, Action changedCallback, T value, IEqualityComparer<T> comparer)
        {
            // The action is required since every change reports to it; the callback and comparer
            // may be null.
            Requires.NotNull(action, "action");

            this.action = action;
            this.changedCallback = changedCallback;
            // A null comparer falls back to the default equality of T.
            this.comparer = comparer ?? EqualityComparer<T>.Default;
            this.value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Editable{T}"/> class.
        /// </summary>
        /// <param name="action">Editing action.</param>
        /// <param name="changedCallback">The callback to execute when the value was changed.</param>
        /// <param name="value">Initial value.</param>
        public Editable(IEditAction action, Action changedCallback, T value)
            : this(action, changedCallback, value, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Editable{T}"/> class.
        /// </summary>
        /// <param name="action">Editing action.</param>
        /// <param name="changedCallback">The callback to execute when the value was changed.</param>
        public Editable(IEditAction action, Action changedCallback)
            : this(action, changedCallback, default(T))
        {
        }

        #endregion

        #region IUndoable Members
        // ----------------------------------------------------------------------

        object IUndoable.Batch(object previous, object current)
        {
            // Keeps the earliest state when edits merge, so one undo returns to the value before
            // the whole burst of changes.
            return previous;
        }

        /// <summary>
        /// Undo and Redo are symmetric: each swaps in the stored state and returns the value it
        /// replaced, which becomes the state for the opposite operation.
        /// </summary>
        object IUndoable.Redo(object state)
        {
            var current = this.value;
            // The field is set directly instead of through Value so undo and redo do not report a
            // new change to the action.
            this.value = (T)state;
            this.NotifyChanged();
            return current;

        }

        object IUndoable.Undo(object state)
        {
            var current = this.value;
            this.value = (T)state;
            this.NotifyChanged();
            return current;

        }

        #endregion

        #region Supporting methods
        // ----------------------------------------------------------------------

        private void NotifyChanged()
        {
            if (this.changedCallback != null)
            {
                this.changedCallback();
            }
        }

        #endregion
    }
}
