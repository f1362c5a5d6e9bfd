/*
 * Stores a tree of directory and file mappings as one XML file per mapping, and rebuilds the tree
 * from those files. Deserialize resolves a file system from the path. It walks that file system
 * with a visitor that collects every file whose name ends in ".map.xml", then reads each file as a
 * data contract and links children to parents by the parent's mapping file path. Finally it
 * attaches the mappings to the state manager and returns the single root. Serialize does not walk
 * the tree it is given. Instead it replays the state manager's Added, Changed and Removed sets,
 * writing, rewriting or deleting mapping files, and then flushes the state manager.
 */
namespace ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization;

    using ALVATRO.ToolPattern.Logging;

    /// <summary>
    /// A XML-based file mapping serializer. This serializer is working with multiple files. Each
    /// defined mapping will be stored in the same folder with the element. The serializer will
    /// search for files with the extension '.map.xml' and treats them as mapping
    /// elements
    /// </summary>
    public class DistributedXmlFileMappingSerializer : ISerializer<IDirectoryMapping>
    {
        /// <summary>
        /// Turns the path string given to Deserialize or Serialize into the IFileSystem whose files
        /// hold the mappings.
        /// </summary>
        private readonly IFileSystemManager fileSystemManager;
        /// <summary>
        /// Shared change tracker: Serialize reads its Added, Changed and Removed sets, while
        /// Deserialize attaches every loaded mapping to it and hands it to each mapping it creates.
        /// </summary>
        private readonly IMappingStateManager mappingStateManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributedXmlFileMappingSerializer" />
        /// class.
        /// </summary>
        /// <param name="fileSystemManager">The file system manager.</param>
        /// <param name="mappingStateManager">The mapping state manager.</param>
        public DistributedXmlFileMappingSerializer(IFileSystemManager fileSystemManager,
            IMappingStateManager mappingStateManager)
        {
            Requires.NotNull(fileSystemManager, "fileSystemManager");
            Requires.NotNull(mappingStateManager, "mappingStateManager");

            this.fileSystemManager = fileSystemManager;
            this.mappingStateManager = mappingStateManager;
        }

        /// <summary>
        /// Reads mapping information and creates a full hierachy of directory and file mappings
        /// </summary>
        /// <param name="path">A file system-specific path to the set of mappings</param>
        /// <param name="mapping">The file system mapping which is made</param>
        /// <returns>
        /// Returns the root mapping.
        /// </returns>
        public IDirectoryMapping Deserialize(string path, IFileSystemMapping mapping)
        {
            Requires.NotNull(path, "path");
            Requires.NotNull(mapping, "mapping");

            // The path is parsed as a Uri, so a string that is not a valid absolute URI throws
            // UriFormatException before any file is read.
            var fileSystem = this.fileSystemManager.ResolveFileSystem(new Uri(path));

            var searchMappingVisitor = new SearchMappingVisitor();
            // The visitor keys each found file by its Path; that key becomes the mapping's
            // MappingPhysicalPath and is what other contracts must name as their Parent.
            fileSystem.Root.Accept(searchMappingVisitor);

            return this.GetRootMapping(mapping, searchMappingVisitor.MappingFiles);
        }

        /// <summary>
        /// Serializes mapping changes for persistence.
        /// </summary>
        /// <param name="path">A file system-specific path to store the passed hierachy of mapping</param>
        /// <param name="value">A hierachy of mapping which should serialize</param>
        public void Serialize(string path, IDirectoryMapping value)
        {
            Requires.NotNull(path, "path");
            Requires.NotNull(value, "mapping");

            var fileSystem = this.fileSystemManager.ResolveFileSystem(new Uri(path));
            // The sets are processed in this order: added, then changed, then removed. A mapping
            // found in more than one set is therefore written before it is deleted.
            foreach (var addedMapping in this.mappingStateManager.Added)
            {
                this.CreateAddedMapping(fileSystem, addedMapping);
            }

            foreach (var changedMapping in this.mappingStateManager.Changed)
            {
                this.UpdateChangedMapping(fileSystem, changedMapping);
            }

            foreach (var removedMapping in this.mappingStateManager.Removed)
            {
                this.DeleteRemovedMaping(fileSystem, removedMapping);
            }

            // Flush is reached only after every write and delete has succeeded; if any step
            // throws, the sets are left as they were.
            this.mappingStateManager.Flush();
        }

        private void UpdateChangedMapping(IFileSystem fileSystem, IFileSystemElementMapping changedMapping)
        {
            Logger.Information(
                LogConstants.LogSource,
                (uint)LogCategory.FileStorage,
                String.Format(
                    "Persisting changed mapping with path {0} to path {1}",
                    changedMapping.MappingPhysicalPath,
                    changedMapping.MappingPhysicalPath));

            var file = fileSystem.ResolveFileByPath(changedMapping.MappingPhysicalPath);
            if (file == null)
            {
                Logger.Warning(
                    LogConstants.LogSource,
                    (uint)LogCategory.FileStorage,
                    String.Format(
                        "The changed mapping does not exists with path {0} physcialy stored in path {1}",
                        changedMapping.MappingPhysicalPath,
                        changedMapping.MappingPhysicalPath));

                // A changed mapping whose file is missing is written as if it were new, which also
                // creates its parent directory.
                this.CreateAddedMapping(fileSystem, changedMapping);

                return;
            }

            // The existing file is overwritten with the mapping's current name and parent path.
            WriteContentToFile(changedMapping, file);
        }

        private void DeleteRemovedMaping(IFileSystem fileSystem, IFileSystemElementMapping removedMapping)
        {
            Logger.Information(
                LogConstants.LogSource,
                (uint)LogCategory.FileStorage,
                String.Format(
                    "Removing a mapping with path {0} physcialy stored in path {1}",
                    removedMapping.MappingPhysicalPath,
                    removedMapping.MappingPhysicalPath));

            var file = fileSystem.ResolveFileByPath(removedMapping.MappingPhysicalPath);
            // A file that is already gone is only logged, so removing a mapping that was never
            // stored does not throw.
            if (file == null)
            {
                Logger.Information(
                    LogConstants.LogSource,
                    (uint)LogCategory.FileStorage,
                    String.Format(
                        "Omitting removed mapping with path {0} physcialy stored in path {1}, because it does not exists",
                        removedMapping.MappingPhysicalPath,
                        removedMapping.MappingPhysicalPath));

                return;
            }

            file.Delete();
        }

        private void CreateAddedMapping(IFileSystem fileSystem, IFileSystemElementMapping fileSystemElementMapping)
        {
            var mappingPhysicalPath = fileSystemElementMapping.MappingPhysicalPath;

            Logger.Information(
                LogConstants.LogSource,
                (uint)LogCategory.FileStorage,
                String.Format(
                    "Persisting added mapping with path {0} to path {1}",
                    mappingPhysicalPath,
                    fileSystemElementMapping.MappingPhysicalPath));

            // For example, "\ab\cdef.map.xml" splits into directory "\ab" and file name
            // "cdef.map.xml", while "\root.map.xml" has directory "\".
            var parentVirtualPath = Path.GetDirectoryName(mappingPhysicalPath);
            var fileName = Path.GetFileName(mappingPhysicalPath);
            IDirectory parentDirectory;
            // When the directory part equals the root directory's Name, the file goes straight
            // into the root; otherwise a subdirectory is created under the root.
            if (fileSystem.Root.Name.Equals(parentVirtualPath))
            {
                parentDirectory = fileSystem.Root;
            }
            else
            {
                // Leading backslashes are removed so that "\ab" becomes "ab", a path relative to
                // the root.
                parentVirtualPath = parentVirtualPath.TrimStart("\\".ToCharArray());
                parentDirectory = fileSystem.Root.CreateSubDirectory(parentVirtualPath);
            }
            
            // The file is created empty here, and WriteContentToFile then fills it with the
            // contract.
            var file = parentDirectory.CreateFile(fileName);

            WriteContentToFile(fileSystemElementMapping, file);
        }

        private static void WriteContentToFile(IFileSystemElementMapping mapping, IFile file)
        {
            // A mapping without a parent is stored with an empty Parent, which GetRootMapping
            // treats as the mark of the root.
            var parentPath = mapping.Parent != null ? mapping.Parent.MappingPhysicalPath : string.Empty;
            MappingBaseContract contract;

            // The contract type written here decides which mapping class GetRootMapping builds on
            // reading. Any mapping that is neither a directory nor a file throws
            // NotSupportedException before the file is opened.
            if (mapping is IDirectoryMapping)
            {
                contract = new DirectoryMappingContract
                               {
                                   Name = mapping.Name,
                                   Parent = parentPath
                               };
            }
            else if (mapping is IFileMapping)
            {
                var fileMapping = mapping as IFileMapping;

                // Besides the name and parent, a file mapping stores PhysicalPath, where the
                // content lives, which is separate from the path of the mapping file itself.
                contract = new FileMappingContract
                               {
                                   Name = mapping.Name,
                                   Parent = parentPath,
                                   Path = fileMapping.PhysicalPath
                               };
            }
            else
            {
                throw new NotSupportedException(string.Format(Messages.MappingNotSupported, mapping.GetType().Name));
            }

            using (var writer = file.OpenWrite())
            {
                // ReadMappingContract uses the same serializer type, so files written here are
                // read back as MappingBaseContract and then checked for their derived type.
                var serializer = new DataContractSerializer(typeof(MappingBaseContract));
                serializer.WriteObject(writer, contract);
            }
        }

        private IDirectoryMapping GetRootMapping(IFileSystemMapping mapping,
                                                IEnumerable<KeyValuePair<string, IFile>> files)
        {
            // Children are grouped by parent path and linked only after all files are read,
            // because a child's file may be read before its parent's.
            var parentMappingRelationship = new Dictionary<string, HashSet<IFileSystemElementMapping>>();
            var deserializedMappings = new Dictionary<string, IFileSystemElementMapping>();
            DirectoryMapping rootMapping = null;

            foreach (var file in files)
            {
                var mappingContract = ReadMappingContract(file.Value);

                // if there is no parrent given in the contract, we have a root
                if (string.IsNullOrEmpty(mappingContract.Parent))
                {
                    // A contract with an empty Parent must be named "\" and may occur only once;
                    // any other empty-parent contract, or a second root, makes the whole load
                    // fail.
                    if (mappingContract.Name != "\\")
                    {
                        throw new InvalidDataException(Messages.ParrentNodeMappingMissing);
                    }

                    if (rootMapping != null)
                    {
                        throw new InvalidDataException(Messages.MappingIsDefinedTwice);
                    }

                    // The root is stored by its file path so that children naming that path as
                    // Parent can find it, but it is never entered in the parent table itself.
                    rootMapping = new XmlDirectoryMapping(mapping, file.Key, mappingStateManager);
                    deserializedMappings.Add(file.Key, rootMapping);
                    continue;
                }

                IFileSystemElementMapping fileSystemElementMapping;

                if (mappingContract is DirectoryMappingContract)
                {
                    fileSystemElementMapping = new XmlDirectoryMapping(mapping, file.Key, this.mappingStateManager, mappingContract.Name);
                }
                else if (mappingContract is FileMappingContract)
                {
                    fileSystemElementMapping = new XmlFileMapping(mapping, mappingContract.Name,
                        ((FileMappingContract) mappingContract).Path, file.Key, mappingStateManager);
                }
                else
                {
                    // A contract that deserialized but is neither a directory nor a file contract
                    // is rejected, and the error names the file's path.
                    throw new InvalidDataException(string.Format(Messages.MappingFileIsInvalid, file.Key));
                }

                // set dependencies of mapping
                if (parentMappingRelationship.ContainsKey(mappingContract.Parent))
                {
                    var parentRelation = parentMappingRelationship[mappingContract.Parent];
                    parentRelation.Add(fileSystemElementMapping);
                }
                else
                {
                    parentMappingRelationship.Add(mappingContract.Parent,
                                                        new HashSet<IFileSystemElementMapping>
                                                            {
                                                                fileSystemElementMapping
                                                            });
                }

                deserializedMappings.Add(file.Key, fileSystemElementMapping);
            }

            // The check for a missing root runs only after every file has been read, so a contract
            // error in any file is reported first.
            if (rootMapping == null)
            {
                throw new InvalidDataException(Messages.MissingRootMapping);
            }

            this.AttachMappingsToStateManager(deserializedMappings.Values);

            CreateHierachy(deserializedMappings, parentMappingRelationship);

            return rootMapping;
        }

        private static MappingBaseContract ReadMappingContract(IFile file)
        {
            var serializer = new DataContractSerializer(typeof(MappingBaseContract));

            using (var stream = file.OpenRead())
            {
                try
                {
                    return (MappingBaseContract)serializer.ReadObject(stream);
                }
                catch (SerializationException e)
                {
                    // Only SerializationException is rewrapped, as InvalidDataException naming the
                    // file; I/O errors from opening the stream pass through unchanged.
                    throw new InvalidDataException(string.Format(Messages.MappingFileContentInvalid, file.Path), e);
                }
            }
        }

        private void AttachMappingsToStateManager(IEnumerable<IFileSystemElementMapping> deserializedMappings)
        {
            foreach (var deserializedMapping in deserializedMappings)
            {
                this.mappingStateManager.Attach(deserializedMapping);
            }
        }

        private static void CreateHierachy(IDictionary<string, IFileSystemElementMapping> deserializedMappings,
                                    IDictionary<string, HashSet<IFileSystemElementMapping>> parentMappingRelationship)
        {
            foreach (var dependencyConfiguration in parentMappingRelationship)
            {
                IFileSystemElementMapping parentElement;
                try
                {
                    // A Parent path that matches no loaded mapping file fails the load, and the
                    // error names that path.
                    parentElement = deserializedMappings[dependencyConfiguration.Key];
                }
                catch (KeyNotFoundException)
                    {
                    throw new InvalidDataException(string.Format(Messages.MissingParrentMapping,
                                                                 dependencyConfiguration.Key));
                }

                // The parent must be a directory mapping; a contract naming a file mapping as its
                // parent fails here with InvalidCastException.
                var parrentDirectoryMapping = (IDirectoryMapping)parentElement;
                foreach (var element in dependencyConfiguration.Value)
                {
                    // Setting Parent is the step that links each child into its directory, so the
                    // tree exists only after this loop.
                    element.Parent = parrentDirectoryMapping;
                }
            }
        }

        /// <summary>
        /// Collects mapping files during a file system walk, keyed by file path; it keeps no other
        /// state.
        /// </summary>
        private class SearchMappingVisitor : IFileSystemVisitor
        {
            private readonly IDictionary<string, IFile> mappingFiles = new Dictionary<string, IFile>();

            public IEnumerable<KeyValuePair<string, IFile>> MappingFiles
            {
                get { return this.mappingFiles; }
            }

            public void Visit(IFile file)
            {
                // The suffix test uses the default culture-sensitive, case-sensitive comparison,
                // so a name such as "a.MAP.XML" is not collected.
                if (file.Name.EndsWith(".map.xml"))
                {
                    // Dictionary.Add throws on a duplicate key, so the walk must report each file
                    // path once.
                    this.mappingFiles.Add(file.Path, file);
                    Logger.Debug(LogConstants.LogSource, (uint)LogCategory.FileStorage, 0,
                        string.Format("Found mapping file '{0}'", file.Path));
                    return;
                }

                Logger.Debug(LogConstants.LogSource, (uint)LogCategory.FileStorage, 0,
                        string.Format("File '{0}' was not recognized as mapping file", file.Path));
            }

            /// <summary>
            /// Directories need no handling here; the visitor collects only the files reported to
            /// it.
            /// </summary>
            public void Visit(IDirectory directory)
            {
            }
        }
    }
}
