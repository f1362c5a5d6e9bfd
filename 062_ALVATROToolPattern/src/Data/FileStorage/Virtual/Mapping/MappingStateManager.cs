namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Tracks the pending changes of one file system mapping until they are persisted.
    /// Mappings known to be stored (attached here, or added and flushed) are watched for changes;
    /// a stored mapping that is removed and added again before the flush keeps its file.
    /// </summary>
    public class MappingStateManager : IMappingStateManager
    {
        private readonly HashSet<IFileSystemElementMapping> stored = new HashSet<IFileSystemElementMapping>();
        private readonly List<IFileSystemElementMapping> added = new List<IFileSystemElementMapping>();
        private readonly List<IFileSystemElementMapping> removed = new List<IFileSystemElementMapping>();
        private readonly List<IFileSystemElementMapping> changed = new List<IFileSystemElementMapping>();

        /// <summary>
        /// Mappings to write as new files.
        /// </summary>
        public IEnumerable<IFileSystemElementMapping> Added
        {
            get { return this.added.ToArray(); }
        }

        /// <summary>
        /// Stored mappings whose files are to be deleted.
        /// </summary>
        public IEnumerable<IFileSystemElementMapping> Removed
        {
            get { return this.removed.ToArray(); }
        }

        /// <summary>
        /// Stored mappings whose name or parent changed.
        /// </summary>
        public IEnumerable<IFileSystemElementMapping> Changed
        {
            get { return this.changed.ToArray(); }
        }

        /// <summary>
        /// Registers a mapping that is already stored (loaded from its file).
        /// </summary>
        public void Attach(IFileSystemElementMapping elementMapping)
        {
            Requires.NotNull(elementMapping, "elementMapping");
            this.Watch(elementMapping);
        }

        /// <summary>
        /// Registers a new mapping; a stored one only loses a pending removal.
        /// </summary>
        public void Add(IFileSystemElementMapping elementMapping)
        {
            Requires.NotNull(elementMapping, "elementMapping");
            if (this.stored.Contains(elementMapping))
            {
                this.removed.Remove(elementMapping);
                return;
            }

            AddOnce(this.added, elementMapping);
        }

        /// <summary>
        /// Registers a mapping for deletion; one never stored is just forgotten.
        /// </summary>
        public void Remove(IFileSystemElementMapping elementMapping)
        {
            Requires.NotNull(elementMapping, "elementMapping");
            this.added.Remove(elementMapping);
            this.changed.Remove(elementMapping);
            if (this.stored.Contains(elementMapping))
            {
                AddOnce(this.removed, elementMapping);
            }
        }

        /// <summary>
        /// Clears the pending sets after they were persisted: added mappings are stored and
        /// watched from now on, removed ones are forgotten.
        /// </summary>
        public void Flush()
        {
            foreach (var mapping in this.added)
            {
                this.Watch(mapping);
            }

            foreach (var mapping in this.removed)
            {
                mapping.Changed -= this.OnMappingChanged;
                this.stored.Remove(mapping);
            }

            this.added.Clear();
            this.removed.Clear();
            this.changed.Clear();
        }

        private void Watch(IFileSystemElementMapping elementMapping)
        {
            if (this.stored.Add(elementMapping))
            {
                elementMapping.Changed += this.OnMappingChanged;
            }
        }

        private void OnMappingChanged(object sender, EventArgs e)
        {
            var mapping = (IFileSystemElementMapping)sender;
            if (!this.removed.Contains(mapping))
            {
                AddOnce(this.changed, mapping);
            }
        }

        private static void AddOnce(List<IFileSystemElementMapping> list, IFileSystemElementMapping mapping)
        {
            if (!list.Contains(mapping))
            {
                list.Add(mapping);
            }
        }
    }
}
