using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    /// <summary>
    /// Represents a command to undo collection clearing and redo collection clearing at some point in the future.
    /// </summary>
    /// <typeparam name="T">Data type.</typeparam>
    public class CollectionClearedTask<T> : IEditTask where T : class
    {
        /// <summary>
        /// Tracks a clear as the set of removed adapters; status order matters: ResetEditable
        /// restores them, UpdateEditable removes them again, CommittChanges removes their data from
        /// the source.
        /// </summary>
        private ICollection<EditableAdapter<T>> _editableCollection;
        private ICollection<T> _originalCollection;
        private ICollection<EditableAdapter<T>> _clearedData;
        private TaskStatus _status;

        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionClearedTask{T}"/> class.
        /// </summary>
        /// <param name="editableCollection">Editable collection.</param>
        /// <param name="originalCollection">Source collection.</param>
        /// <param name="clearedData">Editable collection cleared.</param>
        internal CollectionClearedTask(ICollection<EditableAdapter<T>> editableCollection, ICollection<T> originalCollection, ICollection<EditableAdapter<T>> clearedData)
        {
            Requires.NotNull(editableCollection, "editableCollection");
            Requires.NotNull(originalCollection, "originalCollection");

            _editableCollection = editableCollection;
            _originalCollection = originalCollection;
            _clearedData = clearedData;
            _status = TaskStatus.Created;
        }

        /// <summary>
        /// Updates editable collection by cleared elements.
        /// </summary>
        public void UpdateEditable()
        {
            // Valid only after ResetEditable; from any other status nothing is removed.
            if (_status == TaskStatus.Reset)
            {
                foreach (EditableAdapter<T> item in _clearedData)
                {
                    // Items are removed by the collection's own equality, one occurrence per
                    // cleared adapter.
                    _editableCollection.Remove(item);
                }
                _status = TaskStatus.Updated;
            }
            else
            {
                ExceptionBuilder.InvalidOperation("UpdateEditable");
            }
        }

        /// <summary>
        /// Reset changes to editable collection.
        /// </summary>
        public void ResetEditable()
        {
            // Restoring is refused once committed, since the source data has already been removed.
            if (_status != TaskStatus.Committ)
            {
                foreach (EditableAdapter<T> item in _clearedData)
                {
                    _editableCollection.Add(item);
                }
                _status = TaskStatus.Reset;
            }
            else
            {
                ExceptionBuilder.InvalidOperation("ResetEditable");
            }
        }

        /// <summary>
        /// Committ changes to source collection.
        /// </summary>
        public void CommittChanges()
        {
            // Committing after ResetEditable is refused because the cleared items are back in the
            // editable collection.
            if (_status != TaskStatus.Reset)
            {
                foreach (EditableAdapter<T> item in _clearedData)
                {
                    // The source loses the Data each adapter wraps, not the adapter itself.
                    _originalCollection.Remove(item.Data);
                }
                _status = TaskStatus.Committ;
            }
            else
            {
                ExceptionBuilder.InvalidOperation("CommittChanges"); 
            }
        }
    }
}
