/*
 * Tests the program's file storage under a temporary directory. DefaultFileSystemManager resolves
 * a file Uri to a LocalFileSystem, and the tests use it directly, with wildcard and predicate
 * filters over its listings, or take its operations provider for a VirtualFileSystem.
 * MemoryMapping serves as the virtual file system's mapping and keeps its state in a
 * MappingStateManager, so tests can read which mappings were added, changed or removed. Dispose
 * deletes the directory only if one of the file systems created it.
 */
using System;
using System.IO;
using System.Linq;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Filters;
using ALVATRO.ToolPattern.Data.FileStorage.Local;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual.Mapping;
using Xunit;

namespace ALVATRO.ToolPattern.Server.Tests
{
    public class FileStorageTests : IDisposable
    {
        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public void Dispose()
        {
            if (Directory.Exists(this.directory))
            {
                Directory.Delete(this.directory, true);
            }
        }

        /// <summary>
        /// The program's XML mapping of a virtual file system, kept in memory: the XML serializer
        /// builds its paths with '\' and Path.GetDirectoryName, which on Mono/Linux do not split,
        /// so its Persist only works on Windows. The mapping elements, state manager and naming
        /// convention are the program's own.
        /// </summary>
        private class MemoryMapping : IFileSystemMapping, IFileSystemMappingFactory
        {
            /// <summary>
            /// Decides the physical names of mapped files and mapping files.
            /// </summary>
            private readonly IMappingConvention convention = new FlatFileSystemConvention();

            /// <summary>
            /// Internal so the tests can read its Added, Changed and Removed sets.
            /// </summary>
            internal readonly MappingStateManager State = new MappingStateManager();

            public IDirectoryMapping RootMapping { get; private set; }

            public string BasePath { get; private set; }

            /// <summary>
            /// Takes BasePath from the virtual file system and creates the root directory mapping
            /// over the shared state, then returns itself as the mapping.
            /// </summary>
            public IFileSystemMapping CreateMappingFor(IVirtualFileSystem virtualFileSystem)
            {
                this.BasePath = virtualFileSystem.Path;
                this.RootMapping = new XmlDirectoryMapping(this, "\\root.map.xml", this.State);
                return this;
            }

            /// <summary>
            /// Flushes the state manager; nothing is written as XML.
            /// </summary>
            public void Persist()
            {
                this.State.Flush();
            }

            public string GetPhysicalPath(IDirectoryMapping parentMapiping, string elementName)
            {
                return this.GetPhysicalPath(parentMapiping, elementName, false);
            }

            /// <summary>
            /// The physical name depends only on elementName and on whether it is a mapping or a
            /// file.
            /// </summary>
            public string GetPhysicalPath(IDirectoryMapping parentMapiping, string elementName, bool isMapping)
            {
                return isMapping ? this.convention.MapForMapping(elementName) : this.convention.MapForFile(elementName);
            }

            public void Drop()
            {
            }

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// Disposing the reader closes the file's stream.
        /// </summary>
        private static string Read(IFile file)
        {
            using (var reader = new StreamReader(file.OpenRead()))
            {
                return reader.ReadToEnd();
            }
        }

        private static void Write(IFile file, string text)
        {
            // Disposing the writer flushes the text to the file before a test reads it back.
            using (var writer = new StreamWriter(file.OpenWrite()))
            {
                writer.Write(text);
            }
        }

        [Fact]
        public void LocalFileSystemWritesAndReadsFilesUnderItsRoot()
        {
            // Cast because the manager returns the file system without its concrete type.
            var fileSystem = (LocalFileSystem)new DefaultFileSystemManager().ResolveFileSystem(new Uri(Path.Combine(this.directory, "store")));
            fileSystem.Initialize();

            var docs = fileSystem.Root.CreateSubDirectory("docs");
            Write(docs.CreateFile("plan.txt"), "plan");

            // Single requires exactly one subdirectory that holds exactly one file.
            var file = fileSystem.Root.SubDirectories.Single().Files.Single();
            Assert.Equal("plan.txt", file.Name);
            Assert.Equal("plan", Read(file));
            // A file system can be initialized only once.
            Assert.Throws<InvalidOperationException>(() => fileSystem.Initialize());
        }

        [Fact]
        public void VirtualFileSystemMapsWritesReadsAndDetachesFiles()
        {
            var mapping = new MemoryMapping();
            // A virtual file system in the "vfs" subfolder, doing its physical work through the
            // operations provider of a local file system over the test directory.
            var fileSystem = new VirtualFileSystem(Path.Combine(this.directory, "vfs"), new DefaultFileSystemManager().ResolveFileSystem(new Uri(this.directory)).OperationsProvider, mapping);
            fileSystem.Initialize();

            var docs = fileSystem.Root.CreateSubDirectory("docs");
            var plan = docs.CreateFile("plan.txt");
            Write(plan, "plan");
            fileSystem.Persist();

            // "\\DOCS" finds the directory created as "docs", so path lookup ignores case.
            var resolved = fileSystem.ResolveDirectoryByPath("\\DOCS");
            var file = (VirtualFile)resolved.Files.Single();
            Assert.Equal("plan", Read(file));
            // The virtual path keeps the names as they were created, with backslashes.
            Assert.Equal("\\docs\\plan.txt", file.Path);
            Assert.True(File.Exists(file.GetPhysicalFullPath()));

            file.Delete();

            Assert.False(file.Exists);
            Assert.False(File.Exists(file.GetPhysicalFullPath()));
            Assert.Empty(resolved.Files);
            // The deleted file's mapping is recorded once among the removed mappings.
            Assert.Same(file.Mapping, mapping.State.Removed.Single());
        }

        [Fact]
        public void VirtualFileMovedToAnotherDirectoryIsChangedAndNamesStayUnique()
        {
            var mapping = new MemoryMapping();
            var fileSystem = new VirtualFileSystem(Path.Combine(this.directory, "vfs"), new DefaultFileSystemManager().ResolveFileSystem(new Uri(this.directory)).OperationsProvider, mapping);
            fileSystem.Initialize();
            var docs = fileSystem.Root.CreateSubDirectory("docs");
            var plan = (VirtualFile)docs.CreateFile("plan.txt");
            fileSystem.Root.CreateFile("plan.txt");
            // Three additions are expected before Persist.
            Assert.Equal(3, mapping.State.Added.Count());
            fileSystem.Persist();

            // The root already holds a plan.txt, so moving this file there fails.
            Assert.Throws<IOException>(() => plan.MoveTo(fileSystem.Root));
            plan.Rename("plan-1.txt");
            plan.MoveTo(fileSystem.Root);

            Assert.Equal("\\plan-1.txt", plan.Path);
            // After Persist, the rename and the move leave a single changed entry, the moved
            // file's mapping.
            Assert.Same(plan.Mapping, mapping.State.Changed.Single());
            Assert.Empty(docs.Files);
            // Renaming the root's plan.txt to "PLAN-1.txt" clashes with plan-1.txt, since names
            // compare without case.
            Assert.Throws<IOException>(() => ((VirtualFile)fileSystem.ResolveFileByPath("\\plan.txt")).Rename("PLAN-1.txt"));
        }

        [Fact]
        public void WildcardFilterListsTheFileWhoseNameHasAPlus()
        {
            var fileSystem = (LocalFileSystem)new DefaultFileSystemManager().ResolveFileSystem(new Uri(Path.Combine(this.directory, "store")));
            fileSystem.Initialize();
            fileSystem.Root.CreateFile("c++.txt");
            fileSystem.Root.CreateFile("notes.txt");

            // The '+' in the pattern must match itself, so only c++.txt passes.
            fileSystem.RegisterFilter(new WildcardPatternFilter<IFileSystemElement>("c++.*"));

            Assert.Equal("c++.txt", fileSystem.Root.Files.Single().Name);
        }

        [Fact]
        public void UnregisteringAnEqualWildcardFilterListsTheFilesAgain()
        {
            var fileSystem = (LocalFileSystem)new DefaultFileSystemManager().ResolveFileSystem(new Uri(Path.Combine(this.directory, "store")));
            fileSystem.Initialize();
            fileSystem.Root.CreateFile("plan.txt");
            fileSystem.Root.CreateFile("plan.tmp");
            fileSystem.RegisterFilter(new WildcardPatternFilter<IFileSystemElement>("*.txt"));

            // A new filter with an equal pattern removes the registered one and returns true, so
            // the listing shows both files again.
            Assert.True(fileSystem.UnregisterFilter(new WildcardPatternFilter<IFileSystemElement>("*.txt")));
            Assert.Equal(2, fileSystem.Root.Files.Count());
        }

        private static PredicateFilter<IFileSystemElement> NameIsNot(string name)
        {
            // Keeps every element except the one with the given name.
            return new PredicateFilter<IFileSystemElement>(element => element.Name != name);
        }

        [Fact]
        public void TwoPredicateFiltersOnDifferentNamesBothApply()
        {
            var fileSystem = (LocalFileSystem)new DefaultFileSystemManager().ResolveFileSystem(new Uri(Path.Combine(this.directory, "store")));
            fileSystem.Initialize();
            fileSystem.Root.CreateFile("a.txt");
            fileSystem.Root.CreateFile("b.txt");
            fileSystem.Root.CreateFile("c.txt");

            // Both registrations succeed, and the listing keeps only the names that pass both
            // filters.
            Assert.True(fileSystem.RegisterFilter(NameIsNot("a.txt")));
            Assert.True(fileSystem.RegisterFilter(NameIsNot("b.txt")));

            Assert.Equal("c.txt", fileSystem.Root.Files.Single().Name);
        }
    }
}
