using System;

namespace ALVATRO.ToolPattern.Data
{
    /// <summary>
    /// Represents changed data of a repository for a virtual file system.
    /// </summary>
    public class RepositoryChangeEventArgs : EventArgs
    {
        /// <summary>
        /// The type of the change which claimed the event
        /// </summary>
        public RepositoryChangeType ChangeType { get; private set; }

        /// <summary>
        /// The object which has been changed
        /// </summary>
        public object Entity { get; private set; }

        /// <summary>
        /// Creates a new instance of the RepositoryChangeEventArgs class with the
        /// specified change type and the specified entity.
        /// </summary>
        /// <param name="changeType">The change type of the change</param>
        /// <param name="entity">The entity that has been changed</param>
        public RepositoryChangeEventArgs(RepositoryChangeType changeType, object entity)
        {
            // Both values are set only here and cannot be changed from outside afterwards; entity
            // is not checked and may be null.
            ChangeType = changeType;
            Entity = entity;
        }
    }
}
