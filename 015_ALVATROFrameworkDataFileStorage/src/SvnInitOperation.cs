/*
 * Checks out a Subversion repository into the file system's path, first creating a local bare
 * repository when CreateBareRepository is set. Execute runs ValidateOperation, then
 * CreateBareRepositoryIfRequired, then the checkout, and that order matters. Bare creation writes
 * RepositoryUrl, and the checkout reads it. Repository creation errors become
 * VcsRepositoryException and checkout errors become VcsOperationException.
 */
using System;
using System.IO;
using System.Reflection;
using SharpSvn;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Exceptions;
using ALVATRO.ToolPattern.Data.FileStorage.Vcs;

namespace ALVATRO.Framework.Data.FileStorage
{
    /// <summary>
    /// Operation for initializing a Svn repository.
    /// </summary>
    public class SvnInitOperation : SvnRemoteOperationBase, IInitOperation
    {
        /// <summary>
        /// The hook file's path inside a repository folder, joined to the repository root in
        /// CreateHooks.
        /// </summary>
        private const string HooksPreRevpropChangeRelativePath = @"hooks\pre-revprop-change.bat";
        /// <summary>
        /// The name of the embedded resource in this type's assembly; if it is missing, CreateHooks
        /// throws ApplicationException.
        /// </summary>
        private const string PreRevpropChangeHookResourcePath = "ALVATRO.Framework.Data.FileStorage.SvnHooks.pre_revprop_change.bat";
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Gets or sets the Revision to init.
        /// </summary>
        public string Revision { get; set; }

        /// <summary>
        /// Gets or sets the repository url.
        /// </summary>
        public Uri RepositoryUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the repository is a bare repository.
        /// </summary>
        public bool CreateBareRepository { get; set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SvnInitOperation"/> class.
        /// </summary>
        /// <param name="fileSystem">The FileSystem.</param>
        public SvnInitOperation(IFileSystem fileSystem)
        {
            Requires.NotNull(fileSystem, "fileSystem");
            this.fileSystem = fileSystem;
            // Defaults to the Head name, which is the only revision ValidateOperation accepts when
            // a bare repository is to be created.
            Revision = SvnRevisionType.Head.ToString();
        }

        /// <summary>
        /// Executes the init operation.
        /// </summary>
        public override void Execute()
        {
            // Validation runs before anything touches the disk, so an invalid setup creates no
            // directory or repository.
            this.ValidateOperation();
            // This must run before the checkout, because it may set RepositoryUrl to the newly
            // created repository.
            this.CreateBareRepositoryIfRequired();
            var checkOutArgs = new SvnCheckOutArgs { Revision = this.Revision.ToSvnRevision(), };
            try
            {
                this.Execute(client =>
                    client.CheckOut(new SvnUriTarget(this.RepositoryUrl), this.fileSystem.Path, checkOutArgs));
            }
            catch (SvnFileSystemException e)
            {
                throw new VcsOperationException(e.Message, e);
            }
            catch (SvnObstructedUpdateException e)
            {
                // An obstructed update means existing content at the target path blocks the
                // checkout, and it is reported with a dedicated message.
                throw new VcsOperationException(Messages.CanNotOverrideCheckout, e);
            }
        }

        private void CreateBareRepositoryIfRequired()
        {
            if (this.CreateBareRepository)
            {
                string path;
                // With no URL, a fresh default location is used; a given file URL is turned into a
                // disk path through LocalPath.
                if (RepositoryUrl == null)
                {
                    path = GetRepositoryPath();
                }
                else
                {
                    path = this.RepositoryUrl.LocalPath;
                }

                // Only the parent directory is created here; the repository folder itself is left
                // to CreateRepository.
                string directory = Path.GetDirectoryName(path);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                using (var svnRepositoryClient = new SvnRepositoryClient())
                {
                    try
                    {
                        svnRepositoryClient.CreateRepository(path);
                    }
                    catch (SvnException ex)
                    {
                        throw new VcsRepositoryException(string.Format(Messages.BareRepositoryCreationFailed, path), ex);
                    }

                    // The hook is written only after the repository was created without error.
                    this.CreateHooks(path);
                }

                this.RepositoryUrl = new Uri(path);
            }
        }

        private void CreateHooks(string repositoryPath)
        {
            // Create pre-revprop-change hooks to allow modify of log messages
            string preRevpropChangeHook = Path.Combine(repositoryPath, HooksPreRevpropChangeRelativePath);
            using (var resourceStream = this.GetType().Assembly.GetManifestResourceStream(PreRevpropChangeHookResourcePath))
            {
                // Check that we have found the embedded resource (safety)
                if (resourceStream == null)
                {
                    throw new ApplicationException(Messages.PreRevHookCouldNotBeFound);
                }

                // Write all the stream to the disk in buffered chunks of 1Kb
                using (var target = File.Create(preRevpropChangeHook))
                {
                    // Each Read returns at most 1024 bytes and returns 0 at the end of the stream.
                    // For example, a 2500-byte resource is copied as 1024, 1024 and 452 bytes
                    // before the loop stops.
                    int bufferSize = 1024;
                    var buffer = new byte[bufferSize];
                    int read = resourceStream.Read(buffer, 0, bufferSize);
                    while (read > 0)
                    {
                        target.Write(buffer, 0, read);
                        read = resourceStream.Read(buffer, 0, bufferSize);
                    }

                    target.Flush();
                }
            }
        }

        private static string GetRepositoryPath()
        {
            // The new GUID suffix gives each call its own folder, so repeated inits never share a
            // repository.
            string programData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            return Path.Combine(
                programData,
                string.Concat(@"Zallanex-Electric\Tool Suite Foundation\Repo\", Guid.NewGuid()));
        }

        private void ValidateOperation()
        {
            if (this.CreateBareRepository)
            {
                // The comparison ignores case, so "head" and "HEAD" both pass, while any other
                // revision string is rejected for bare creation.
                if (!this.Revision.Equals(SvnRevisionType.Head.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidOperationException(Messages.CreateRepoOnlyWithoutRevision);
                }

                // Only file URIs are allowed, because the repository is created at the URI's
                // LocalPath.
                if (this.RepositoryUrl != null && !this.RepositoryUrl.IsFile)
                {
                    throw new InvalidOperationException(Messages.LocalPathRequiredForBareRepository);
                }
            }
            else
            {
                // Without bare creation there is no other source for a URL, so one is required;
                // the message is given the property name as its argument.
                if (this.RepositoryUrl == null)
                {
                    throw new InvalidOperationException(string.Format(Messages.MissingRepositoryUrl, "CreateBareRepository"));
                }
            }
        }
    }
}
