using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SharpSvn;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Vcs;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.Framework.Data.FileStorage
{
    /// <summary>
    /// Base implementation of Svn update operation <see cref="IUpdateOperation"/>
    /// </summary>
    /// <typeparam name="T">The file system element type.</typeparam>
    public abstract class SvnUpdateOperationBase<T> : SvnRemoteOperationBase, IUpdateOperation
        where T : class, IFileSystemElement
    {
        private readonly T element;

        /// <summary>
        /// Initializes a new instance of the <see cref="SvnUpdateOperationBase{T}"/> class.
        /// </summary>
        /// <param name="element">The element.</param>
        protected SvnUpdateOperationBase(T element)
        {
            Requires.NotNull(element, "element");
            this.element = element;
            // This defaults to HEAD, so an update without an explicit Revision fetches the latest
            // revision.
            this.Revision = SvnRevisionType.Head.ToString();
        }

        /// <summary>
        /// Gets the updated item file system Element.
        /// </summary>
        protected T Element
        {
            get { return this.element; }
        }

        /// <summary>
        /// Gets or sets the Revision to update
        /// </summary>
        public string Revision { get; set; }

        /// <summary>
        /// Executes the update operation.
        /// </summary>
        public override void Execute()
        {
            this.OnExecuting();

            SvnUpdateResult result;
            // KeepDepth keeps the depth the working copy already has instead of expanding sparse
            // folders.
            var updateArgs = new SvnUpdateArgs { Revision = this.Revision.ToSvnRevision(), KeepDepth = true };
            var stringBuilder = new StringBuilder();
            var pathsToUpdate = this.GetPathsToUpdate();
            this.Execute(client =>
                 {
                     // The reporter writes the client's notification text into stringBuilder. The
                     // status lines parsed below come only from that text.
                     var reporter = new SvnClientReporter(client, stringBuilder) { SuppressFinalLine = false };
                     client.Update(pathsToUpdate, updateArgs, out result);
                 });

            // OnExecuted runs before parsing and notifying, so overrides cannot see the parsed
            // results.
            this.OnExecuted();

            Logger.Information(LogConstants.LogSource, 3u, stringBuilder.ToString(), string.Empty);

            var updatedPathsWithStatus = this.GetUpdatedPathsWitStatus(stringBuilder);

            this.NotifyListeners(updatedPathsWithStatus);
        }

        /// <summary>
        /// This turns the report into a map from full path to status letter. For example, "U
        /// C:\wc\a.txt" becomes the entry C:\wc\a.txt → 'U'.
        /// </summary>
        private Dictionary<string, char> GetUpdatedPathsWitStatus(StringBuilder stringBuilder)
        {
            var updatedPaths = new Dictionary<string, char>();
            using (var reader = new StringReader(stringBuilder.ToString()))
            {
                var line = reader.ReadLine();
                while (line != null)
                {
                    var path = GetUpdatedPath(line);
                    // Lines that are neither status lines nor "At revision" lines are logged and
                    // skipped.
                    if (path == null && !line.StartsWith("At revision ", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.Debug(LogConstants.LogSource, 3u, 0, string.Format("The line '{0}' in the update status report was not recognized as status line", line), string.Empty);
                        line = reader.ReadLine();
                        continue;
                    }

                    if (line.StartsWith("At revision ", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.Debug(LogConstants.LogSource, 3u, 0, string.Format("The last updated revision of the {0} is {1} ", this.element.FileSystem.Path, line), string.Empty);
                        line = reader.ReadLine();
                        continue;
                    }

                    // Paths outside the file-system root are only warned about, and are still
                    // added to the result.
                    if (!path.StartsWith(this.element.FileSystem.Path, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.Warning(LogConstants.LogSource, 3u, string.Format("The updated path '{0}' in the update status report was not inside the filesystem paths", line), string.Empty);
                    }

                    // The first character, in upper case, is the status letter, which Map accepts
                    // as A, D, U, C or G.
                    updatedPaths.Add(path, line.ToUpper()[0]);
                    line = reader.ReadLine();
                }
            }

            return updatedPaths;
        }

        /// <summary>
        /// Gets the updated path.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns>The updated path. null if line is not a status line</returns>
        public string GetUpdatedPath(string line)
        {
            if (!StartsWithStatusCode(line))
            {
                return null;
            }

            // This drops the status letter and the space after it. Trim then removes the extra
            // padding before the path.
            var updatedElement = line.Remove(0, 2);
            updatedElement = updatedElement.Trim();
            try
            {
                // Any path that GetFullPath rejects makes the line count as a non-status line and
                // return null.
                updatedElement = Path.GetFullPath(updatedElement);
            }
            catch (PathTooLongException)
            {
                // Ignore this line
                return null;
            }
            catch (ArgumentException)
            {
                // Ignore this line
                return null;
            }
            catch (NotSupportedException)
            {
                // Ignore this line
                return null;
            }
            catch (System.Security.SecurityException)
            {
                // Ignore this line
                return null;
            }

            // Only rooted paths are returned. Anything else yields null.
            return Path.IsPathRooted(updatedElement) ? updatedElement : null;
        }

        private static bool StartsWithStatusCode(string line)
        {
            // Only these five letters, each followed by a space, count as update status lines. The
            // match ignores case.
            const string ADDED = "A ";
            const string DELETED = "D ";
            const string UPDATED = "U ";
            const string CONFLICT = "C ";
            const string MERGED = "G ";
            return line.StartsWith(ADDED, StringComparison.InvariantCultureIgnoreCase)
                   || line.StartsWith(DELETED, StringComparison.InvariantCultureIgnoreCase)
                   || line.StartsWith(UPDATED, StringComparison.InvariantCultureIgnoreCase)
                   || line.StartsWith(CONFLICT, StringComparison.InvariantCultureIgnoreCase)
                   || line.StartsWith(MERGED, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Called after the update command was executed.
        /// </summary>
        protected virtual void OnExecuted()
        {
        }

        /// <summary>
        /// Called before the update command is executed.
        /// </summary>
        protected virtual void OnExecuting()
        {
        }

        /// <summary>
        /// Notifies the update operation listeners with the updated paths
        /// </summary>
        /// <param name="updatedPaths">The updated paths.</param>
        protected abstract void NotifyListeners(Dictionary<string, char> updatedPaths);
        
        /// <summary>
        /// Gets the paths to update from the file system element.
        /// </summary>
        /// <returns>The paths to update.</returns>
        protected abstract ICollection<string> GetPathsToUpdate();

        /// <summary>
        /// List of listeners for this update operation.
        /// </summary>
        protected HashSet<UpdateOperationListener> updateListeners = new HashSet<UpdateOperationListener>();

        /// <summary>
        /// Adds a listener for the update operation.
        /// </summary>
        /// <param name="updateOperationListener">The update operation listener.</param>
        public void AddListener(UpdateOperationListener updateOperationListener)
        {
            Requires.NotNull(updateOperationListener, "updateOperationListener");
            updateListeners.Add(updateOperationListener);
        }

        /// <summary>
        /// Maps the char status to <see cref="UpdateStatus"/>
        /// </summary>
        /// <param name="statusChar">The status char, which as derived from the update operation</param>
        /// <returns><see cref="UpdateStatus"/> The update status</returns>
        protected UpdateStatus Map(char statusChar)
        {
            if (statusChar == 'A')
            {
                return UpdateStatus.Added;
            }

            if (statusChar == 'D')
            {
                return UpdateStatus.Deleted;
            }

            if (statusChar == 'U')
            {
                return UpdateStatus.Updated;
            }

            if (statusChar == 'C')
            {
                return UpdateStatus.Conflict;
            }

            if (statusChar == 'G')
            {
                return UpdateStatus.Merged;
            }

            // A letter outside A, D, U, C and G throws, so any new status letter has to be added
            // here and in StartsWithStatusCode.
            throw ExceptionBuilder.NotSupported("Svn update status is not supported '{0}'", statusChar);
        }
    }
}
