using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using Microsoft.Practices.Unity;
using ALVATRO.Framework.Parameters.DomainModel;
using ALVATRO.Framework.Parameters.Repositories;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Modularity;
using XmlParametersProviderBase = ALVATRO.Framework.Parameters.Repositories.XmlParametersProviderBase;

namespace JaldaVex.Utility.Infrastructure
{
    #region Custom parameters

    ///<summary>
    /// A complex parameter.
    ///</summary>
    [Serializable]
    public class CustomParameter
    {
        private List<string> windowNames;

        public List<string> WindowNames
        {
            get { return windowNames; }
        }

        public CustomParameter()
        {
            // Always created here, so WindowNames is never null; callers add names through the
            // returned list because there is no setter.
            windowNames = new List<string>();
        }
    }
    #endregion

    ///<summary>
    /// Class to use for scope management.
    ///</summary>
    public class ProjectScope : ScopeBase
    {
        ///<summary>
        /// Default constructor.
        ///</summary>
        public ProjectScope() { }

        ///<summary>
        /// Constructor with parameter.
        ///</summary>
        public ProjectScope(string name) : base(name) { }
    }

    #region Configure providers
    /// <summary>
    /// Container configuration module.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instanciated by other mean (config)")]
    internal class CustomConfigurationModule : IConfigure<ModuleBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomConfigurationModule"/> class.
        /// </summary>
        public CustomConfigurationModule()
        {

        }

        /// <summary>
        /// Configures the specified module.
        /// </summary>
        /// <param name="moduleBase">The module base.</param>
        void IConfigure<ModuleBase>.Configure(ModuleBase moduleBase)
        {
            // Fails early with the argument name instead of a later lookup failure.
            Requires.NotNull(moduleBase, "moduleBase");

            //  Obtient le container à configurer
            var container = ServiceProvider.GetService<IUnityContainer>(moduleBase);

            // The module's container gets the same registrations as the program-level
            // configurations.
            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            // GetEntryAssembly returns null when there is no managed entry point, such as under
            // some hosts, and this line then throws.
            string basePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            // The file provider reads ParametersStorage.xml in a Data folder next to the entry
            // executable, e.g. C:\App\Data\ParametersStorage.xml. The memory provider is a
            // container singleton, so every resolve shares one in-memory store.
            container.
                RegisterType<MyFileParametersProvider>(new InjectionConstructor(basePath + @"\Data", FileParametersProvider.ParametersFileName)).
                RegisterType<ALVATRO.Framework.Parameters.Repositories.MemoryParametersProvider>(new ContainerControlledLifetimeManager());
        }
    }
    
    /// <summary>
    /// Container configuration program.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instanciated by other mean (config)")]
    internal class CustomConfigurationProgram : IConfigure<IUnityContainer>
    {
        /// <summary>
        /// Configures the specified container.
        /// </summary>
        /// <param name="container">The container.</param>
        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");

            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            string basePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            container.
                RegisterType<MyFileParametersProvider>(new InjectionConstructor(basePath + @"\Data", FileParametersProvider.ParametersFileName)).
                RegisterType<ALVATRO.Framework.Parameters.Repositories.MemoryParametersProvider>(new ContainerControlledLifetimeManager());
        }
    }

    /// <summary>
    /// Component bootstrap.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Created by other means (config)")]
    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        #region constants

        /// <summary>
        /// Component name
        /// </summary>
        public string ComponentName
        {
            // The component name is the constant "Parameters".
            get { return Parameters; }
        }

        /// <summary>
        /// Component name value
        /// </summary>
        private const string Parameters = "Parameters";

        #endregion

        /// <summary>
        /// Configures the specified container.
        /// </summary>
        /// <param name="container">The container.</param>
        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");

            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            // Without an entry assembly (a test host) the folder of this assembly is used, as 047's bootstrap does.
            string basePath = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
            container.
                RegisterType<MyFileParametersProvider>(new InjectionConstructor(basePath + @"\Data", FileParametersProvider.ParametersFileName)).
                RegisterType<ALVATRO.Framework.Parameters.Repositories.MemoryParametersProvider>(new ContainerControlledLifetimeManager());
        } 
    }
    #endregion

    /// <summary>
    /// Define constants that matches custom xml tags in parameters'file for xml custom parameters management.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "Only constants")]
    public class ParameterConstants
    {
        /// <summary>
        /// Tag for parameters' values.
        /// </summary>
        public const string ParametersValuesTag = "parametersValues";
    }

    public class MemoryParametersProvider : XmlParametersProviderBase
    {
        private string _storagePath = string.Empty;
        public string StoragePath { get => _storagePath; set => _storagePath = value; }

        public MemoryParametersProvider()
        {
            // Initialize is expected to call InitializeParameterXmlDocument; until it does,
            // parameters stays null and getContents or setContents would throw.
            Initialize();
        }

        /// <summary>
        /// Holds the same XmlDocument the base class passed to InitializeParameterXmlDocument, so
        /// getContents and setContents see the live parameter store.
        /// </summary>
        System.Xml.XmlDocument parameters;

        protected override void InitializeParameterXmlDocument(System.Xml.XmlDocument parametersXml)
        {
            // Root element.
            parameters = parametersXml;
            // An empty store still needs a root element; otherwise Save in getContents would write
            // a document without one.
            parametersXml.AppendChild(parametersXml.CreateElement(ParameterConstants.ParametersValuesTag));
        }

        /// <summary>
        /// Left empty so values live only in memory; nothing is persisted when the base class asks
        /// to save.
        /// </summary>
        protected override void SaveParameters(System.Xml.XmlDocument parametersXml)
        {
        }

        public void getContents(Stream contents)
        {
            // Writes the current tree, including unsaved changes, to the caller's stream; the
            // stream is neither rewound nor closed here.
            parameters.Save(contents);
        }
        public void setContents(Stream contents)
        {
            // Nulling the resolver before Load keeps a loaded stream from pulling in external
            // entities or DTDs by URI.
            parameters.XmlResolver = null;
            // Load replaces the whole in-memory tree, including the root created at
            // initialization; the stream must hold a complete XML document or Load throws and the
            // provider is left with whatever it held before.
            parameters.Load(contents);
        }

        public void resetContents()
        {
        }
    }

}
