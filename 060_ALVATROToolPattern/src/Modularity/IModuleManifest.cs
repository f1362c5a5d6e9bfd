namespace ALVATRO.ToolPattern.Modularity
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines functionality for a module manifest.
    /// </summary>
    public interface IModuleManifest
    {
        /// <summary>
        /// The module identifier, kept separate from Name. Uniqueness matters during composition: a
        /// module whose name is already taken by another module is reported as
        /// ModuleError.DuplicateName. Keep Id and Name stable across versions of a module, because
        /// the manifests of other modules refer to it through Dependencies.
        /// </summary>
        string Id { get; }

        /// <summary>Gets the module name.</summary>
        /// <value>The module name.<seealso cref="Name"/></value>
        string Name { get; }

        /// <summary>Gets the module vendor.</summary>
        /// <value>The module vendor.<seealso cref="Vendor"/></value>
        string Vendor { get; }

        /// <summary>Gets the module description.</summary>
        /// <value>The module description.<seealso cref="Description"/></value>
        string Description { get; }

        /// <summary>Gets the module version.</summary>
        /// <value>The module version.<seealso cref="Version"/></value>
        string Version { get; }

        /// <summary>Indicates if module is composed on demand.</summary>
        /// <value>The module output must be either DLL or EXE file otherwise reverts to false.</value>
        /// <remarks>If module is on demand, the entry in Toolpattern.Modules.xml must specify an AppDomain otherwise it reverts to false.</remarks>
        /// <seealso cref="IModuleHost"/>
        bool OnDemand { get; }

        /// <summary>
        /// Gets a value indicating whether [async boot].
        /// </summary>
        /// <value><c>true</c> if [async boot]; otherwise, <c>false</c>.</value>
        bool AsyncBoot { get; }

        /// <summary>Gets base directory where module resource is located.</summary>
        /// <value>The <see cref="string"/> locating resource.</value>
        /// <remarks>The module assembly is usually located under the specified directory. If this directory does not exist relative to the directory where the current Toolpattern assembly is running, module is removed for consideration of locating module assembly for composition.</remarks>
        string BaseDirectory { get; }

        /// <summary>Gets the source URL.</summary>
        /// <value>The remote URL where module resource is located.</value>
        /// <remarks>If module assembly is not found locally for conposition, this URL will be used to download assembly from update site. Note that <see cref="BaseDirectory"/> takes precedence over the source URL and therefore to deploy module from update site, <see cref="BaseDirectory"/> value must be explicitely moved or renamed not to exist under the current application base directory.</remarks>
        string SourceUrl { get; }

        /// <summary>
        /// Gets the headers.
        /// </summary>
        /// <value>The headers.</value>
        IDictionary<string, string> Headers { get; }

        /// <summary>
        /// Entries name other modules that must be present for this module to compose. A missing
        /// entry is reported as ModuleError.DependencyNotFound. A chain of entries leading back to
        /// this module is reported as ModuleError.CyclicDependency. For example, if A lists B and B
        /// lists A, the pair is reported as cyclic. An empty collection means the module has no
        /// dependencies.
        /// </summary>
        ICollection<string> Dependencies { get; }
    }

    /// <summary>
    /// Specifies module error state.
    /// </summary>
    public enum ModuleError
    {
        /// <summary>
        /// Indicates no error at module composition time.
        /// </summary>
        NoError,

        /// <summary>
        /// Indicates that loaded module is specifying name that is alraedy taken by another module.
        /// </summary>
        DuplicateName,

        /// <summary>
        /// Indicates that loaded module is missing dependency to another module.
        /// </summary>
        DependencyNotFound,

        /// <summary>
        /// Indicates that loaded module depencency is cyclic.
        /// </summary>
        CyclicDependency,

        /// <summary>
        /// Indicates that module loaded is invalid.
        /// </summary>
        Invalid,

        /// <summary>
        /// Indicates that the module threw while it was initialized, checked or disposed.
        /// </summary>
        ModuleException
    }
}
