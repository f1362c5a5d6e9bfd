/*
 * Records one addition or removal made on an editable adapter collection, so that the change can
 * later be applied to the wrapped collection, undone, or reapplied. The change is kept as an
 * adapter plus an isAdded flag. Committing touches only the original collection of raw items,
 * while reset and update touch only the adapter collection. A status field guards the order: reset
 * is refused after a commit, update is accepted only after a reset, and commit is refused straight
 * after a reset.
 */
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    internal class CollectionEditTask<T>
        : IEditTask
        where T : class
    {
        private ICollection<EditableAdapter<T>> editableCollection;
        private ICollection<T> originalCollection;
        private bool isAdded;
        private EditableAdapter<T> data;
        /// <summary>
        /// Moves from Created to Committ or Reset, from Reset to Updated, and from Updated to
        /// Committ or Reset; any other transition is handed to ExceptionBuilder.InvalidOperation.
        /// </summary>
        private TaskStatus status;

        #region Constructor

        internal CollectionEditTask(ICollection<EditableAdapter<T>> editableCollection, ICollection<T> originalCollection,
            bool isAdded,
            EditableAdapter<T> data)
        {
            Requires.NotNull(editableCollection, "editableCollection");
            Requires.NotNull(originalCollection, "originalCollection");

            this.editableCollection = editableCollection;
            this.originalCollection = originalCollection;
            this.isAdded = isAdded;
            this.data = data;
            status = TaskStatus.Created;
        }

        #endregion

        #region Implementation of ICommittable

        public void CommittChanges()
        {
            // Accepted from any status but Reset, so a task that was undone cannot reach the
            // original collection until UpdateEditable redoes it.
            if (status != TaskStatus.Reset)
            {
                if (isAdded)
                {
                    // The original collection holds unwrapped values, so the adapter's Data goes
                    // in, not the adapter itself.
                    originalCollection.Add(data.Data);
                }
                else
                {
                    originalCollection.Remove(data.Data);
                }
                status = TaskStatus.Committ;
            }
            else
            {
                ExceptionBuilder.InvalidOperation("CommittChanges");
            }
        }

        #endregion

        #region Implementation of IResetable

        public void ResetEditable()
        {
            // Reverses the recorded change in the adapter collection: an added adapter is taken
            // back out, and a removed one is put back.
            if (status != TaskStatus.Committ)
            {
                if (isAdded)
                {
                    editableCollection.Remove(data);
                }
                else
                {
                    editableCollection.Add(data);
                }
                status = TaskStatus.Reset;
            }
            else
            {
                ExceptionBuilder.InvalidOperation("ResetEditable");
            }
        }

        #endregion

        #region Implementation of IUpdateable

        public void UpdateEditable()
        {
            // Only a task in Reset status can be redone; this reapplies the change in its recorded
            // direction.
            if (status == TaskStatus.Reset)
            {
                if (isAdded)
                {
                    editableCollection.Add(data);
                }
                else
                {
                    editableCollection.Remove(data);
                }
                status = TaskStatus.Updated;
            }
            else
            {
                ExceptionBuilder.InvalidOperation("UpdateEditable");
            }
        }

        #endregion
    }
}
