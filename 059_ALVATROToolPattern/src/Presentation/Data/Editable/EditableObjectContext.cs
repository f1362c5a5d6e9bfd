namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The edit session of editable objects: between BeginEdit and EndEdit (which commits) or
    /// CancelEdit (which undoes), changes are recorded in groups; MarkEdit closes a group, and
    /// UndoEdit/RedoEdit undo and redo whole groups.
    /// </summary>
    internal class EditableObjectContext : IEditableObjectContext
    {
        private readonly List<IEditTracker> done = new List<IEditTracker>();
        private readonly Stack<IEditTracker> undone = new Stack<IEditTracker>();
        private IEditTracker current;

        public IEditTracker ChangeTracker
        {
            get { return current; }
        }

        public event EventHandler TrackerChanged;

        public bool HasChanges
        {
            get { return done.Count > 0 || (current != null && current.HasChanges); }
        }

        public void BeginEdit()
        {
            done.Clear();
            undone.Clear();
            StartGroup();
        }

        public void MarkEdit()
        {
            // An empty group stays open; a closed group can no longer be followed by what was
            // undone before it.
            if (current != null && current.HasChanges)
            {
                current.EndEdit();
                done.Add(current);
                undone.Clear();
                StartGroup();
            }
        }

        public void UndoEdit()
        {
            MarkEdit();
            if (current == null || done.Count == 0)
            {
                return;
            }

            IEditTracker group = done[done.Count - 1];
            done.RemoveAt(done.Count - 1);
            Untracked(group.ResetEditable);
            undone.Push(group);
        }

        public void RedoEdit()
        {
            // Changes made after an undo replace what could be redone.
            if (current == null || current.HasChanges)
            {
                undone.Clear();
                return;
            }

            if (undone.Count == 0)
            {
                return;
            }

            IEditTracker group = undone.Pop();
            Untracked(group.UpdateEditable);
            done.Add(group);
        }

        public void EndEdit()
        {
            MarkEdit();
            foreach (IEditTracker group in done)
            {
                group.CommittChanges();
            }

            Close();
        }

        public void CancelEdit()
        {
            if (current != null)
            {
                current.DisableTracking();
                current.ResetEditable();
                for (int i = done.Count - 1; i >= 0; i--)
                {
                    done[i].ResetEditable();
                }
            }

            Close();
        }

        private void StartGroup()
        {
            current = new EditTracker();
            current.BeginEdit();
            Event.Raise(TrackerChanged, this);
        }

        private void Close()
        {
            done.Clear();
            undone.Clear();
            if (current != null)
            {
                current.EndEdit();
                current = null;
                Event.Raise(TrackerChanged, this);
            }
        }

        /// <summary>
        /// Runs <paramref name="action"/> without recording the changes it makes.
        /// </summary>
        private void Untracked(Action action)
        {
            current.DisableTracking();
            try
            {
                action();
            }
            finally
            {
                current.EnableTracking();
            }
        }
    }
}
