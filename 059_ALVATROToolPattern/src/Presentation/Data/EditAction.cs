/*
 * Records reversible edits made through an action and replays them as one history entry inside an
 * edit context. Changed hands the context a tuple of the changed undoable and its saved state.
 * When the context batches entries, Batch either folds repeated changes of one undoable through
 * that undoable's own Batch, or gathers changes of several undoables into a dictionary keyed by
 * undoable. Undo and Redo accept either shape and forward each saved state to its undoable.
 * Dispose asks the context to drop this action's history.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALVATRO.ToolPattern.Presentation.Data
{
    /// <summary>
    /// Provides basic implementation of <see cref="IEditAction"/> interface.
    /// </summary>
    public class EditAction : IEditAction
    {
        // readonly
        // -------------------------------------------------------------
        private readonly IEditContext context;
        /// <summary>
        /// Factory for the name, so the text is produced on every read; stays null when a derived
        /// class uses the protected constructor.
        /// </summary>
        private readonly Func<string> displayName;

        #region Properties
        // -------------------------------------------------------------

        /// <summary>
        /// Gets the display name for the action.
        /// </summary>
        public virtual string DisplayName
        {
            get
            {
                // A derived class created without a factory has to override DisplayName, or
                // reading it throws.
                if (this.displayName != null)
                {
                    return this.displayName();
                }
                throw ExceptionBuilder.NotOverridden("DisplayName");
            }

        }

        /// <summary>
        /// Gets or sets the time in milliseconds after which edited state can be merged.
        /// </summary>
        public int BatchingTimeout
        {
            // Compared with elapsed milliseconds in EditContext.Merge. The two-argument
            // constructor passes int.MinValue, and no elapsed time is below that, so such an
            // action never merges entries.
            get; set;
        }

        #endregion

        #region Constructors
        // -------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="EditAction"/> class.
        /// For using by derived classes.
        /// </summary>
        /// <param name="context">Editing context.</param>
        protected EditAction(IEditContext context)
        {
            Requires.NotNull(context, "context");

            this.context = context;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditAction"/> class.
        /// </summary>
        /// <param name="context">Editing context.</param>
        /// <param name="displayName">Display name factory.</param>
        /// <param name="batchingTimeout">The time in milliseconds after which edited state can be merged.</param>
        public EditAction(IEditContext context, Func<string> displayName, int batchingTimeout)
            : this(context)
        {
            Requires.NotNull(displayName, "displayName");

            this.displayName = displayName;
            this.BatchingTimeout = batchingTimeout;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditAction"/> class.
        /// </summary>
        /// <param name="context">Editing context.</param>
        /// <param name="displayName">Display name factory.</param>
        public EditAction(IEditContext context, Func<string> displayName)
            : this(context, displayName, int.MinValue)
        {
        }

        #endregion

        #region IEditAction Members
        // -------------------------------------------------------------

        void IEditAction.Changed(IUndoable undoable, object state)
        {
            // The tuple is the state the context stores and later passes back to Batch, Undo or
            // Redo. Editable<T> passes its value from before the change here.
            this.context.Executed(this,
                new Tuple<IUndoable, object>(undoable, state));
        }

        #endregion

        #region IUndoable Members
        // -------------------------------------------------------------

        object IUndoable.Batch(object previous, object current)
        {
            // The current state is always the tuple built in Changed. Any other type makes this
            // cast throw.
            var action = (Tuple<IUndoable, object>)current;

            // Once two undoables have been batched, later changes go into the same dictionary,
            // which is changed in place and returned. A repeated undoable is folded through its
            // own Batch. For Editable<T> that keeps the earlier value, so undo restores the oldest
            // one.
            var previousBatch = previous as Dictionary<IUndoable, object>;
            if (previousBatch != null)
            {
                var undoable = action.Item1;
                if (previousBatch.ContainsKey(undoable))
                {
                    previousBatch[undoable] = undoable.Batch(previousBatch[undoable], action.Item2);
                }
                else
                {
                    previousBatch.Add(action.Item1, action.Item2);
                }
                return previousBatch;
            }

            // On the second change, the same undoable keeps the single-tuple shape. A different
            // undoable switches to a dictionary that holds both states.
            var previousPair = previous as Tuple<IUndoable, object>;
            if (previousPair != null)
            {
                var undoable = previousPair.Item1;
                if (Equals(undoable, action.Item1))
                {
                    return new Tuple<IUndoable, object>(undoable, undoable.Batch(previousPair.Item2, action.Item2));
                }
                else
                {
                    previousBatch = new Dictionary<IUndoable, object>();
                    previousBatch.Add(previousPair.Item1, previousPair.Item2);
                    previousBatch.Add(action.Item1, action.Item2);
                    return previousBatch;
                }
            }

            // A null or unknown previous state cannot be batched.
            throw ExceptionBuilder.NotSupported();
        }

        object IUndoable.Redo(object state)
        {
            var batched = state as Dictionary<IUndoable, object>;
            if (batched != null)
            {
                // The keys are copied first so that values can be replaced while looping. Each
                // stored state becomes whatever the undoable returns, which is the state for the
                // opposite direction.
                foreach (var key in batched.Keys.ToArray())
                {
                    batched[key] = key.Redo(batched[key]);
                }
                return batched;
            }

            // A fresh tuple is returned holding the state from Redo. For Editable<T> that is the
            // value shown just before the redo.
            var tuple = state as Tuple<IUndoable, object>;
            if (tuple != null)
            {
                var undoable = tuple.Item1;
                return new Tuple<IUndoable, object>(undoable, undoable.Redo(tuple.Item2));
            }

            throw ExceptionBuilder.NotSupported();
        }

        object IUndoable.Undo(object state)
        {
            var batched = state as Dictionary<IUndoable, object>;
            if (batched != null)
            {
                foreach (var key in batched.Keys.ToArray())
                {
                    batched[key] = key.Undo(batched[key]);
                }
                return batched;
            }

            var tuple = state as Tuple<IUndoable, object>;
            if (tuple != null)
            {
                var undoable = tuple.Item1;
                return new Tuple<IUndoable, object>(undoable, undoable.Undo(tuple.Item2));
            }

            throw ExceptionBuilder.NotSupported();
        }

        #endregion

        #region IDisposable Members
        // -------------------------------------------------------------

        /// <summary>
        /// Releases all resources.
        /// </summary>
        public void Dispose()
        {
            // Removes every undo and redo entry that belongs to this action from the context.
            this.context.Release(this);
        }

        #endregion
    }
}
