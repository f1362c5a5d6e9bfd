/*
 * Keeps undo and redo histories as two stacks of action and state pairs and notifies bindings when
 * either one changes. Executed pushes a new entry onto undo, or folds it into the top entry when
 * the same action repeats within its batching timeout, and then empties redo. Undo and Redo move
 * the top entry between the stacks, storing the state returned by the action. Stack operations
 * only set a changed flag. NotifyChanged, called at the end of each public operation, fires the
 * property-change notifications and the UndoChanged or RedoChanged event. A culture change
 * refreshes the name lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.ToolPattern.Presentation.Data
{
    /// <summary>
    /// Represents the state of editable action manager.
    /// </summary>
    public class EditContext : PropertyChangedBase, IEditContext, IWeakEventListener
    {
        // Nested types
        // ----------------------------------------
        private class UndoRedo
        {
            // readonly
            // ----------------------------------------
            private readonly IEditAction action;

            // members
            // ----------------------------------------
            private object state;

            #region Properties
            // ----------------------------------------

            internal IEditAction Action
            {
                get { return this.action; }
            }

            internal object State
            {
                get { return this.state; }
            }

            #endregion

            #region Constructors
            // ----------------------------------------
            internal UndoRedo(IEditAction action, object state)
            {
                this.action = action;
                this.state = state;
            }

            #endregion

            #region Supporting methods
            // ----------------------------------------

            internal void Merge(object state)
            {
                // The action's Batch combines the stored state with the new one. The stored entry
                // is replaced, not stacked.
                this.state = this.action.Batch(this.State, state);
            }

            #endregion
        }

        /// <summary>
        /// The list works as a stack whose top is index 0. Mutations only raise a flag. The
        /// callback runs later in FlushChanged, so several mutations in one operation produce one
        /// notification.
        /// </summary>
        private class Stack
        {
            // readonly
            // ----------------------------------------
            private readonly List<UndoRedo> items = new List<UndoRedo>();
            private readonly Action callback;

            // members
            // ----------------------------------------
            private bool changed = false;

            // members
            // ----------------------------------------
            private int maxItems;

            #region Properties
            // ----------------------------------------

            public int MaxItems
            {
                get { return this.maxItems; }
                set { this.maxItems = value; }
            }

            internal int Count
            {
                get
                {
                    return items.Count;
                }
            }

            internal IEnumerable<string> Actions
            {
                // The query is lazy, so DisplayName is read again each time the list is
                // enumerated.
                get { return items.Select(i => i.Action.DisplayName); }
            }

            #endregion

            #region Constructors
            // ----------------------------------------
            internal Stack(Action callback)
            {
                this.callback = callback;
            }

            #endregion

            #region Supporting method
            // ----------------------------------------
            internal void Clear()
            {
                if (this.items.Count > 0)
                {
                    this.items.Clear();
                    this.changed = true;
                }
            }

            internal UndoRedo Peek()
            {
                // Throws on an empty stack, so every caller checks Count first.
                return this.items[0];
            }

            internal UndoRedo Pop()
            {
                var item = this.items[0];
                this.items.RemoveAt(0);
                this.changed = true;
                return item;
            }

            internal void Push(UndoRedo item)
            {
                this.items.Insert(0, item);
                // Zero means no limit. Otherwise the oldest entries at the end are cut off. With
                // MaxItems 3 and three entries, a push makes four, and the oldest one is dropped.
                if (this.maxItems != 0)
                {
                    while (this.items.Count > this.maxItems)
                    {
                        this.items.RemoveAt(this.items.Count - 1);
                    }
                }
                this.changed = true;
            }

            internal void Remove(IEditAction action)
            {
                this.changed = this.items.RemoveAll(i => i.Action == action) > 0;
            }

            internal void FlushChanged()
            {
                // Clearing the flag before the callback means work done inside the callback can
                // mark the stack changed again.
                if (this.changed)
                {
                    this.changed = false;
                    this.callback();
                }
            }


            #endregion
        }

        // readonly
        // ----------------------------------------
        private readonly Stack undo;
        private readonly Stack redo;

        // members
        // ----------------------------------------
        private DateTime lastEdit;

        /// <summary>
        /// Occurs when undo state is changed.
        /// </summary>
        public event EventHandler UndoChanged;

        /// <summary>
        /// Occurs when redo state is changed.
        /// </summary>
        public event EventHandler RedoChanged;

        #region Properties
        // ----------------------------------------

        /// <summary>
        /// Gets or sets the maximiam number of the stored history items.
        /// </summary>
        public int MaxItems
        {
            // Both stacks get the same limit, so the getter reads only one of them.
            get { return this.undo.MaxItems; }
            set
            {
                this.undo.MaxItems = value;
                this.redo.MaxItems = value;
            }
        }

        /// <summary>
        /// Gets whether undo is available.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                return this.undo.Count > 0;
            }
        }

        /// <summary>
        /// Gets whether redo is available.
        /// </summary>
        public bool CanRedo
        {
            get
            {
                return this.redo.Count > 0;
            }
        }

        /// <summary>
        /// Gets the enumerator of undo action display names.
        /// </summary>
        public IEnumerable<string> UndoActions
        {
            get { return this.undo.Actions; }
        }

        /// <summary>
        /// Gets the enumerator of redo action display names.
        /// </summary>
        public IEnumerable<string> RedoActions
        {
            get { return this.redo.Actions; }
        }

        #endregion

        #region Constructors
        // ----------------------------------------
        private EditContext(ILocalizationProvider provider)
        {
            Requires.NotNull(provider, "provider");

            // Subscribes before the stacks exist, because this constructor runs ahead of the
            // public constructor body.
            CultureChangedEventManager.AddListener(provider, this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditContext"/> class.
        /// </summary>
        public EditContext()
            : this(ServiceProvider.GetService<ILocalizationProvider>())
        {
            // Each stack reports only its own changes, so undo and redo notifications stay
            // separate.
            this.undo = new Stack(this.OnUndoChanged);
            this.redo = new Stack(this.OnRedoChanged);
        }

        #endregion

        #region IEditContext members
        // ----------------------------------------

        /// <summary>
        /// Clears redo stack.
        /// </summary>
        protected void ClearRedo()
        {
            this.redo.Clear();
            this.NotifyChanged();
        }

        /// <summary>
        /// Registers the state of an executed action.
        /// </summary>
        /// <param name="action">Executed action.</param>
        /// <param name="state">State to restore on undo.</param>
        public void Executed(IEditAction action, object state)
        {
            Requires.NotNull(action, "action");
            // lastEdit is updated only when a new entry is pushed. A run of merged edits is
            // therefore timed from the first edit of the run, not the latest.
            if (!Merge(action, state))
            {
                this.undo.Push(new UndoRedo(action, state));
                this.lastEdit = DateTime.Now;
            }

            // Any new edit, merged or not, empties redo.
            redo.Clear();
            this.NotifyChanged();
        }

        private Boolean Merge(IEditAction action, object state)
        {
            if (this.undo.Count > 0)
            {
                var current = this.undo.Peek();
                if (Object.Equals(current.Action, action))
                {
                    // Merges only when the top entry belongs to the same action and less time than
                    // its BatchingTimeout has passed. With a timeout of 500, an edit 300 ms after
                    // the entry was pushed is merged, and one at 600 ms is pushed as a new entry.
                    if ((DateTime.Now - this.lastEdit).TotalMilliseconds < action.BatchingTimeout)
                    {
                        current.Merge(state);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes all history items of the specified action.
        /// </summary>
        /// <param name="action">Action to release.</param>
        public void Release(IEditAction action)
        {
            Requires.NotNull(action, "action");

            // Both stacks are purged, so a released action leaves no entry that could call back
            // into it.
            this.undo.Remove(action);
            this.redo.Remove(action);

            this.NotifyChanged();
        }

        /// <summary>
        /// Clears undo stack.
        /// </summary>
        public void ClearHistory()
        {
            this.undo.Clear();
            this.NotifyChanged();
        }

        /// <summary>
        /// Undo all changes for managed actions.
        /// </summary>
        public bool Undo()
        {
            if (this.undo.Count > 0)
            {
                var item = this.undo.Pop();
                var action = item.Action;
                // The action returns the state needed to reverse what it just did. For an
                // Editable<T> changed from 5 to 7, undo restores 5 and returns 7, which goes to
                // redo. Redo then restores 7 and returns 5 for the undo stack.
                var push = action.Undo(item.State);

                this.redo.Push(new UndoRedo(action, push));
                this.NotifyChanged();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Redo all changes for managed actions.
        /// </summary>
        public bool Redo()
        {
            if (this.redo.Count > 0)
            {
                var item = this.redo.Pop();
                var action = item.Action;
                // Mirrors Undo. The returned state lets this entry be undone again.
                var push = action.Redo(item.State);

                this.undo.Push(new UndoRedo(action, push));
                this.NotifyChanged();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Only a stack whose flag is set fires its callback, so an unchanged stack raises nothing.
        /// </summary>
        private void NotifyChanged()
        {
            this.undo.FlushChanged();
            this.redo.FlushChanged();
        }

        private void OnUndoChanged()
        {
            // Both names are raised because a change in count can change CanUndo as well as the
            // list.
            OnPropertyChanged(nameof(UndoActions), nameof(CanUndo));
            Event.Raise(UndoChanged, this);
        }

        private void OnRedoChanged()
        {
            OnPropertyChanged(nameof(RedoActions), nameof(CanRedo));
            Event.Raise(RedoChanged, this);
        }
        #endregion

        #region IWeakEventListener

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, Object sender, EventArgs e)
        {
            if (managerType == typeof(CultureChangedEventManager))
            {
                // The name lists are produced lazily through DisplayName, so raising them again
                // lets bindings read the names in the new culture.
                OnPropertyChanged(nameof(UndoActions));
                OnPropertyChanged(nameof(RedoActions));
                return true;
            }

            return false;
        }

        #endregion
    }
}
