using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Gives access to a given .config file, opened through
    /// <see cref="ConfigurationManager.OpenMappedExeConfiguration(ExeConfigurationFileMap, ConfigurationUserLevel)"/>.
    /// </summary>
    public class FileConfigurationAccessor : IConfigurationAccessor
    {
        private readonly object syncObject = new object();
        private readonly string path;
        private System.Configuration.Configuration configuration;

        /// <summary>
        /// Initializes a new instance for the file at <paramref name="path"/>; a relative path is
        /// taken from the current directory.
        /// </summary>
        /// <param name="path">The path of the configuration file.</param>
        public FileConfigurationAccessor(string path)
        {
            Requires.NotNullOrEmpty(path, "path");

            this.path = Path.GetFullPath(path);
        }

        /// <summary>
        /// Initializes a new instance for the file <paramref name="fileName"/> in
        /// <paramref name="directoryPath"/>.
        /// </summary>
        /// <param name="directoryPath">The directory of the configuration file.</param>
        /// <param name="fileName">The name of the configuration file.</param>
        public FileConfigurationAccessor(string directoryPath, string fileName)
            : this(Combine(directoryPath, fileName))
        {
        }

        /// <summary>
        /// Gets the configuration file, opened on first use.
        /// </summary>
        public System.Configuration.Configuration Configuration
        {
            get
            {
                if (configuration == null)
                {
                    lock (syncObject)
                    {
                        if (configuration == null)
                        {
                            ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = path };
                            configuration = WithTypeResolution(() => ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None));
                        }
                    }
                }

                return configuration;
            }
        }

        public object GetSection(string sectionName)
        {
            return GetSection(sectionName, false);
        }

        public TSection GetSection<TSection>(string sectionName)
            where TSection : ConfigurationSection
        {
            return GetSection<TSection>(sectionName, false);
        }

        public object GetSection(string sectionName, bool isRequired)
        {
            Requires.NotNullOrEmpty(sectionName, "sectionName");

            System.Configuration.Configuration config = Configuration;
            object section = WithTypeResolution(() => config.GetSection(sectionName));
            return ConfigurationAccessorHelper.CheckSection(section, sectionName, isRequired, path);
        }

        public TSection GetSection<TSection>(string sectionName, bool isRequired)
            where TSection : ConfigurationSection
        {
            return ConfigurationAccessorHelper.CastSection<TSection>(GetSection(sectionName, isRequired), sectionName);
        }

        private static string Combine(string directoryPath, string fileName)
        {
            Requires.NotNullOrEmpty(directoryPath, "directoryPath");
            Requires.NotNullOrEmpty(fileName, "fileName");

            return Path.Combine(directoryPath, fileName);
        }

        /// <summary>
        /// Provides the assembly for resolution of type names: a type name without an assembly
        /// that is met while the file or a section is read is looked up in this assembly.
        /// </summary>
        /// <returns>The assembly, or <c>null</c> for none. By default the entry assembly.</returns>
        protected virtual Assembly ProvideAssembly()
        {
            return Assembly.GetEntryAssembly();
        }

        /// <summary>
        /// Runs <paramref name="read"/> with a <see cref="AppDomain.TypeResolve"/> handler that
        /// looks in <see cref="ProvideAssembly"/>; the handler is removed afterwards.
        /// </summary>
        private T WithTypeResolution<T>(Func<T> read)
        {
            ResolveEventHandler handler = OnTypeResolve;
            AppDomain.CurrentDomain.TypeResolve += handler;
            try
            {
                return read();
            }
            finally
            {
                AppDomain.CurrentDomain.TypeResolve -= handler;
            }
        }

        private Assembly OnTypeResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly = ProvideAssembly();
            if (assembly != null && assembly.GetType(args.Name, false) != null)
            {
                return assembly;
            }

            return null;
        }
    }
}
