/*
 * Loads assemblies from specific files by answering the app domain's AssemblyResolve event.
 * Register reads each file's assembly name into a registry. When the runtime cannot bind a name,
 * the handler picks the last registered name that matches it, loads that assembly, and appends it
 * to a cache that Assemblies exposes read-only. InitializeComponent attaches the handler, Register
 * checks initialization and disposal before it accepts a file, and Dispose detaches the handler
 * and empties the registry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.Framework.Modularity
{
    /// <summary>
    /// Provides a way to help register modules to current appdomain.
    /// </summary>
    public class AssemblyResolver : ComponentBase 
    {
        private readonly AppDomain appDomain;

        /// <summary>
        /// A read-only view over cache, so it shows each assembly the handler loads while callers
        /// cannot add entries themselves.
        /// </summary>
        internal ICollection<Assembly> Assemblies { get; private set; }
        
        /// <summary>
        /// Holds names in registration order, duplicates included; lookups take the most recent
        /// match.
        /// </summary>
        private readonly List<AssemblyName> registry = new List<AssemblyName>();
        /// <summary>
        /// The resolve handler appends to this on every successful resolve.
        /// </summary>
        private readonly List<Assembly> cache = new List<Assembly>();

        private AssemblyResolver(AppDomain appDomain)
        {
            this.appDomain = appDomain;
            Assemblies = new ReadOnlyCollection<Assembly>(cache);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyResolver"/> class.
        /// </summary>
        public AssemblyResolver() : this(AppDomain.CurrentDomain)
        {
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        protected override void InitializeComponent()
        {
            Attach(OnAppDomainAssemblyResolve);
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands",
            Justification = "Attaches the resolve event handler.")]
        private void Attach(ResolveEventHandler handler)
        {
            appDomain.AssemblyResolve += handler;
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands",
            Justification = "Detaches the resolve event handler.")]
        private void Detach(ResolveEventHandler handler)
        {
            appDomain.AssemblyResolve -= handler;
        }

        private Assembly OnAppDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName requestedName = new AssemblyName(args.Name); 

            // FindLast lets a later Register of the same name take precedence over an earlier one.
            // Returning null when nothing matches leaves the request to other handlers or to the
            // runtime's normal failure.
            AssemblyName assemblyName = registry.FindLast(n => Match(n, requestedName));
            if (assemblyName != null)
            {
                Assembly assembly = Assembly.Load(assemblyName);
                cache.Add(assembly);

                return assembly;
            }

            return null;
        }

        private bool Match(AssemblyName assemblyName, AssemblyName requestedName)
        {
            // Match name
            if (!String.Equals(requestedName.Name, assemblyName.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            // Match version
            if (requestedName.Version != null && requestedName.Version != assemblyName.Version)
            {
                return false;
            }

            // Match public key token
            byte[] requestedToken = requestedName.GetPublicKeyToken();
            if (requestedToken != null)
            {
                byte[] currentToken = assemblyName.GetPublicKeyToken();
                // Comparing the Base64 text compares the token bytes by value, because == on two
                // arrays would only compare references.
                if (currentToken == null || Convert.ToBase64String(requestedToken) != Convert.ToBase64String(currentToken))
                {
                    return false;
                }
            }

            // Match culture info
            CultureInfo requestedInfo = requestedName.CultureInfo;
            // A request for the invariant (neutral) culture matches a registered assembly of any
            // culture.
            if (requestedInfo != null && requestedInfo.LCID != CultureInfo.InvariantCulture.LCID)
            {
                CultureInfo currentInfo = assemblyName.CultureInfo;
                if (currentInfo == null || requestedInfo.LCID != currentInfo.LCID)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Registers the specified assembly.
        /// </summary>
        /// <param name="assemblyFile">The assembly file.</param>
        public void Register(string assemblyFile)
        {
            CheckInitialized();
            CheckDisposed();

            Requires.NotNullOrEmpty(assemblyFile, "assemblyFile");

            Uri assemblyUri;
            // Only absolute file URIs pass this check, so relative paths and http URLs throw. A
            // path such as C:\mods\a.dll parses as a file URI, and LocalPath turns it back into
            // the path.
            if (!Uri.TryCreate(assemblyFile, UriKind.Absolute, out assemblyUri) || !assemblyUri.IsFile)
            {
                throw ExceptionBuilder.ArgumentNotValid("assemblyFile", Messages.InvalidAssemblyUri);
            }

            // GetAssemblyName reads only the assembly's name metadata. Loading is deferred until
            // the runtime asks for this name.
            registry.Add(AssemblyName.GetAssemblyName(assemblyUri.LocalPath));
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same method on the same instance compares equal, so this
                // removes the handler that InitializeComponent attached. The cache is left intact,
                // so Assemblies still lists what was loaded.
                Detach(OnAppDomainAssemblyResolve);
                registry.Clear();
            }
        }
    }
}
