namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    using System;

    using ALVATRO.ToolPattern.Data.FileStorage.Exceptions;

    /// <summary>
    /// Base of the file and directory mappings: name, parent, logical path and the attached state.
    /// A mapping is attached while it hangs (through its parents) under an attached root;
    /// setting <see cref="Parent"/> moves it and attaches or detaches it with its new parent.
    /// </summary>
    public abstract class FileSystemElementMapping : IFileSystemElementMapping
    {
        private const string Separator = "\\";

        private readonly IFileSystemMapping fileSystemMapping;
        private readonly bool isRoot;
        private string name;
        private DirectoryMapping parent;
        private bool isAttached;

        /// <summary>
        /// Initializes the root mapping of a file system mapping; the root is named "\" and is
        /// attached from the start.
        /// </summary>
        /// <param name="fileSystemMapping">The file system mapping.</param>
        protected FileSystemElementMapping(IFileSystemMapping fileSystemMapping)
        {
            Requires.NotNull(fileSystemMapping, "fileSystemMapping");

            this.fileSystemMapping = fileSystemMapping;
            this.name = Separator;
            this.isRoot = true;
            this.isAttached = true;
        }

        /// <summary>
        /// Initializes a mapping that is attached once it is given an attached parent.
        /// </summary>
        /// <param name="fileSystemMapping">The file system mapping.</param>
        /// <param name="name">The name of the element.</param>
        protected FileSystemElementMapping(IFileSystemMapping fileSystemMapping, string name)
        {
            Requires.NotNull(fileSystemMapping, "fileSystemMapping");
            Requires.NotNullOrEmpty(name, "name");

            this.fileSystemMapping = fileSystemMapping;
            this.name = name;
        }

        /// <summary>
        /// Triggers when the name or the parent of the mapping changes.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Gets the file system mapping this mapping belongs to.
        /// </summary>
        protected IFileSystemMapping FileSystemMapping
        {
            get { return this.fileSystemMapping; }
        }

        /// <summary>
        /// Gets or sets the name; renaming fails if the parent already holds an element of that
        /// name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                Requires.NotNullOrEmpty(value, "value");
                if (string.Equals(this.name, value, StringComparison.Ordinal))
                {
                    return;
                }

                if (this.parent != null && this.parent.HasMappingFor(value, this))
                {
                    throw new MappingExistsException(string.Format(Messages.MappingAlreadyExists, value, this.parent.Path));
                }

                this.name = value;
                this.OnChanged();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the mapping is attached.
        /// </summary>
        public bool IsAttached
        {
            get { return this.isAttached; }
        }

        /// <summary>
        /// Gets or sets the parent; setting it moves the mapping to the new parent (null removes
        /// it from its parent) and attaches or detaches it accordingly.
        /// </summary>
        public IDirectoryMapping Parent
        {
            get
            {
                return this.parent;
            }

            set
            {
                if (ReferenceEquals(this.parent, value))
                {
                    return;
                }

                if (this.isRoot)
                {
                    throw ExceptionBuilder.InvalidOperation(Messages.RootMappingHasNoParent);
                }

                var newParent = value as DirectoryMapping;
                if (value != null && newParent == null)
                {
                    throw ExceptionBuilder.ArgumentNotExpectedType("value", typeof(DirectoryMapping));
                }

                if (newParent != null && newParent.HasMappingFor(this.name, this))
                {
                    throw new MappingExistsException(string.Format(Messages.MappingAlreadyExists, this.name, newParent.Path));
                }

                var oldParent = this.parent;
                if (oldParent != null)
                {
                    this.RemoveFromParent(oldParent);
                }

                this.parent = newParent;

                if (newParent != null)
                {
                    this.AddToParent(newParent);
                }

                if (newParent != null && newParent.IsAttached)
                {
                    if (!this.isAttached)
                    {
                        this.Attach();
                    }
                }
                else if (this.isAttached)
                {
                    this.Detach();
                }

                // A move from one directory to another changes the stored parent.
                if (oldParent != null && newParent != null)
                {
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// Gets the logical path, e.g. "\a\b.txt"; the root's is "\".
        /// </summary>
        public string Path
        {
            get
            {
                if (this.isRoot)
                {
                    return Separator;
                }

                if (this.parent == null)
                {
                    return Separator + this.name;
                }

                var parentPath = this.parent.Path;
                return parentPath.EndsWith(Separator, StringComparison.Ordinal)
                    ? parentPath + this.name
                    : parentPath + Separator + this.name;
            }
        }

        /// <summary>
        /// Gets the path of the element in the mapping
        /// </summary>
        public abstract string MappingPhysicalPath { get; }

        /// <summary>
        /// Marks the mapping as attached.
        /// </summary>
        internal virtual void Attach()
        {
            this.isAttached = true;
        }

        /// <summary>
        /// Marks the mapping as detached.
        /// </summary>
        internal virtual void Detach()
        {
            this.isAttached = false;
        }

        /// <summary>
        /// Adds this mapping to the children of a new parent.
        /// </summary>
        protected abstract void AddToParent(DirectoryMapping newParent);

        /// <summary>
        /// Removes this mapping from the children of its parent.
        /// </summary>
        protected abstract void RemoveFromParent(DirectoryMapping parent);

        /// <summary>
        /// Raises <see cref="Changed"/>.
        /// </summary>
        protected virtual void OnChanged()
        {
            Event.Raise(this.Changed, this);
        }
    }
}
