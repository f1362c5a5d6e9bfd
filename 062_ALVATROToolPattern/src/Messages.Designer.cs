namespace ALVATRO.ToolPattern
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.ToolPattern.Messages", typeof(Messages).Assembly);
                }

                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sessions cannot be removed while clients are attached to them..
        /// </summary>
        internal static string ActiveSessionsAvailable
        {
            get { return ResourceManager.GetString("ActiveSessionsAvailable", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The destination directory already contains a directory named '{0}'..
        /// </summary>
        internal static string DestinationDirExists
        {
            get { return ResourceManager.GetString("DestinationDirExists", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The destination directory '{0}' is the directory '{1}' itself or lies below it..
        /// </summary>
        internal static string DestinationDirIsSubDir
        {
            get { return ResourceManager.GetString("DestinationDirIsSubDir", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The directory '{0}' is not empty..
        /// </summary>
        internal static string DirectoryNotEmpty
        {
            get { return ResourceManager.GetString("DirectoryNotEmpty", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A file or directory of this name already exists..
        /// </summary>
        internal static string FileOrDirAlreadyExists
        {
            get { return ResourceManager.GetString("FileOrDirAlreadyExists", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file system at '{0}' cannot be removed because it is not initialized..
        /// </summary>
        internal static string FileSystemCanNotBeRemovedBecauseItIsNotInitialized
        {
            get { return ResourceManager.GetString("FileSystemCanNotBeRemovedBecauseItIsNotInitialized", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No client details are available in the current context for the collaborative session..
        /// </summary>
        internal static string InvalidContextForCollaborativeSession
        {
            get { return ResourceManager.GetString("InvalidContextForCollaborativeSession", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The proxy cannot work locally without a service locator..
        /// </summary>
        internal static string InvalidProxyConfigurationForLocal
        {
            get { return ResourceManager.GetString("InvalidProxyConfigurationForLocal", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The directory '{0}' does not exist..
        /// </summary>
        internal static string LocalDirectoryDoesNotExists
        {
            get { return ResourceManager.GetString("LocalDirectoryDoesNotExists", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file '{0}' does not exist..
        /// </summary>
        internal static string LocalFileDoesNotExists
        {
            get { return ResourceManager.GetString("LocalFileDoesNotExists", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The root directory '{0}' already exists..
        /// </summary>
        internal static string LocalRootDirectoryExists
        {
            get { return ResourceManager.GetString("LocalRootDirectoryExists", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The root directory '{0}' was not found; the file system is not initialized..
        /// </summary>
        internal static string LocalRootDirectoryNotFoundExceptionMessage
        {
            get { return ResourceManager.GetString("LocalRootDirectoryNotFoundExceptionMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The lock manager is not configured..
        /// </summary>
        internal static string LockManagerInvalidConfiguration
        {
            get { return ResourceManager.GetString("LockManagerInvalidConfiguration", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A mapping named '{0}' already exists in '{1}'..
        /// </summary>
        internal static string MappingAlreadyExists
        {
            get { return ResourceManager.GetString("MappingAlreadyExists", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The content of the mapping file '{0}' is invalid..
        /// </summary>
        internal static string MappingFileContentInvalid
        {
            get { return ResourceManager.GetString("MappingFileContentInvalid", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The mapping file '{0}' is invalid..
        /// </summary>
        internal static string MappingFileIsInvalid
        {
            get { return ResourceManager.GetString("MappingFileIsInvalid", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The root mapping is defined twice..
        /// </summary>
        internal static string MappingIsDefinedTwice
        {
            get { return ResourceManager.GetString("MappingIsDefinedTwice", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The mapping type '{0}' is not supported..
        /// </summary>
        internal static string MappingNotSupported
        {
            get { return ResourceManager.GetString("MappingNotSupported", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The parent mapping '{0}' is missing..
        /// </summary>
        internal static string MissingParrentMapping
        {
            get { return ResourceManager.GetString("MissingParrentMapping", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The root mapping is missing..
        /// </summary>
        internal static string MissingRootMapping
        {
            get { return ResourceManager.GetString("MissingRootMapping", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to At least one schema must be given for a file system provider..
        /// </summary>
        internal static string MissingSchemaForProvider
        {
            get { return ResourceManager.GetString("MissingSchemaForProvider", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Moving between different file systems is not supported..
        /// </summary>
        internal static string MoveBetweenFileSysNotSuported
        {
            get { return ResourceManager.GetString("MoveBetweenFileSysNotSuported", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to '{0}' can only be moved to a local directory, not to a {1}..
        /// </summary>
        internal static string MoveOnlySupportedUsingLocalDirectory
        {
            get { return ResourceManager.GetString("MoveOnlySupportedUsingLocalDirectory", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The operation is not supported..
        /// </summary>
        internal static string NotSupported
        {
            get { return ResourceManager.GetString("NotSupported", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The parent directory is not available..
        /// </summary>
        internal static string ParentNotAvailable
        {
            get { return ResourceManager.GetString("ParentNotAvailable", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A mapping other than the root has no parent..
        /// </summary>
        internal static string ParrentNodeMappingMissing
        {
            get { return ResourceManager.GetString("ParrentNodeMappingMissing", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The path contains invalid characters..
        /// </summary>
        internal static string PathContainsInvalidCharacters
        {
            get { return ResourceManager.GetString("PathContainsInvalidCharacters", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The root directory '{0}' cannot be renamed..
        /// </summary>
        internal static string PhysicalRootRenameNotSupported
        {
            get { return ResourceManager.GetString("PhysicalRootRenameNotSupported", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A file system provider is already registered for the schema '{0}'..
        /// </summary>
        internal static string ProviderAlreadyRegistered
        {
            get { return ResourceManager.GetString("ProviderAlreadyRegistered", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The root directory cannot be removed..
        /// </summary>
        internal static string RootCanNotBeRemoved
        {
            get { return ResourceManager.GetString("RootCanNotBeRemoved", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The root mapping cannot be given a parent..
        /// </summary>
        internal static string RootMappingHasNoParent
        {
            get { return ResourceManager.GetString("RootMappingHasNoParent", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The path must be rooted: it must start with '\'..
        /// </summary>
        internal static string RootedPathRequired
        {
            get { return ResourceManager.GetString("RootedPathRequired", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The version of the service contract is not valid..
        /// </summary>
        internal static string ServiceContractVersionError
        {
            get { return ResourceManager.GetString("ServiceContractVersionError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The service event handler '{0}({1})' is not implemented..
        /// </summary>
        internal static string ServiceEventNotImplemented
        {
            get { return ResourceManager.GetString("ServiceEventNotImplemented", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Only service events with the handler signature ({0}, {1}) are supported..
        /// </summary>
        internal static string ServiceEventNotSupported
        {
            get { return ResourceManager.GetString("ServiceEventNotSupported", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The session manager is not initialized..
        /// </summary>
        internal static string SessionManagerInvalidConfiguration
        {
            get { return ResourceManager.GetString("SessionManagerInvalidConfiguration", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The service contract has no version attribute; the default version is used..
        /// </summary>
        internal static string VersionMissing
        {
            get { return ResourceManager.GetString("VersionMissing", resourceCulture); }
        }
    }
}
