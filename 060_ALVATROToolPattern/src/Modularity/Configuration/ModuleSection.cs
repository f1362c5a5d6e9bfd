/*
 * Configuration section that describes one module. Id, name, type name and version are required
 * attributes, onDemand and asyncBoot are optional flags that default to false, description and
 * vendor are optional text, and dependencies, assemblies and headers are nested collections. The
 * property definitions are static and built once in the static constructor. The Properties
 * override hands them to System.Configuration, which reads the section against them, and each
 * get-only property reads its value back through the base indexer.
 */
namespace ALVATRO.ToolPattern.Modularity.Configuration
{
    using System.Configuration;

    using ALVATRO.ToolPattern.Configuration;

    public class ModuleSection : ConfigurationSection
    {
        /// <summary>
        /// Assigned only in the static constructor, which runs before any instance is used, so
        /// Properties has a filled set to return.
        /// </summary>
        private static readonly ConfigurationPropertyCollection properties;

        /// <summary>
        /// Each ConfigurationProperty is paired with the name constant after it, and that constant
        /// is the attribute or element name the configuration file must use, so renaming a constant
        /// changes the file format.
        /// </summary>
        private static readonly ConfigurationProperty moduleIdProperty;
        private const string IdPropertyName = "id";
        private static readonly ConfigurationProperty nameProperty;
        private const string NamePropertyName = "name";
        private static readonly ConfigurationProperty typeProperty;
        private const string TypePropertyName = "type";
        private static readonly ConfigurationProperty onDemandProperty;
        private const string OnDemandPropertyName = "onDemand";
        private static readonly ConfigurationProperty asyncBootProperty;
        private const string AsyncBootPropertyName = "asyncBoot";
        private static readonly ConfigurationProperty dependenciesProperty;
        private const string DependenciesPropertyName = "dependencies";
        private static readonly ConfigurationProperty assembliesProperty;
        private const string AssembliesPropertyName = "assemblies";
        private static readonly ConfigurationProperty headersProperty;
        private const string HeadersPropertyName = "headers";

        /// <summary>
        /// Description and vendor are optional, but version is required and validated like id, name
        /// and type.
        /// </summary>
        private static readonly ConfigurationProperty descriptionProperty;
        private const string DescriptionPropertyName = "description";
        private static readonly ConfigurationProperty vendorProperty;
        private const string VendorPropertyName = "vendor";
        private static readonly ConfigurationProperty versionProperty;
        private const string VersionPropertyName = "version";

        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return properties;
            }
        }

        #region 各个属性（Name,ModuleType,OnDemand,AsyncBoot,Dependencies,Assemblies,Description,Vendor,Version,Id,Headers）

        /// <summary>
        /// The base indexer returns the value after the property's converter has run;
        /// System.Configuration reports a missing required attribute such as name as a
        /// configuration error.
        /// </summary>
        public string Name
        {
            get
            {
                return (string)base[nameProperty];
            }
        }

        /// <summary>
        /// Returns the type name as written, not a loaded Type; resolving it is left to the caller.
        /// </summary>
        public string ModuleType
        {
            get
            {
                return (string)base[typeProperty];
            }
        }

        /// <summary>
        /// An absent attribute reads as false through the default given in the static constructor.
        /// </summary>
        public bool OnDemand
        {
            get
            {
                return (bool)base[onDemandProperty];
            }
        }

        public bool AsyncBoot
        {
            get
            {
                return (bool)base[asyncBootProperty];
            }
        }

        /// <summary>
        /// Each entry is a DependencySettings keyed by its ModuleId.
        /// </summary>
        public DependencySettingsCollection Dependencies
        {
            get
            {
                return (DependencySettingsCollection)base[dependenciesProperty];
            }
        }

        public AssemblySettingsCollection Assemblies
        {
            get
            {
                return (AssemblySettingsCollection)base[assembliesProperty];
            }
        }

        /// <summary>
        /// Entries are keyed by their Key attribute.
        /// </summary>
        public HeaderSettingsCollection Headers
        {
            get
            {
                return (HeaderSettingsCollection)base[headersProperty];
            }
        }

        public string Description
        {
            get
            {
                return (string)base[descriptionProperty];
            }
        }

        public string Vendor
        {
            get
            {
                return (string)base[vendorProperty];
            }
        }

        /// <summary>
        /// Read through moduleIdProperty, the property registered under the "id" attribute name.
        /// </summary>
        public string Id
        {
            get
            {
                return (string)base[moduleIdProperty];
            }
        }

        /// <summary>
        /// Required like id and kept as a plain string; nothing here parses it as a version.
        /// </summary>
        public string Version
        {
            get
            {
                return (string)base[versionProperty];
            }
        }
        #endregion

        #region 初始化静态创造方法
        static ModuleSection()
        {
            properties = new ConfigurationPropertyCollection();
            // Name, type, id and version are all trimmed strings with NonEmptyString validation
            // and IsRequired.
            nameProperty = new ConfigurationProperty(NamePropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
            typeProperty = new ConfigurationProperty(TypePropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
            // The flags default to false and use Converters.Boolean with no validator, so they may
            // be left out.
            onDemandProperty = new ConfigurationProperty(OnDemandPropertyName, typeof(bool), false, Converters.Boolean, null, ConfigurationPropertyOptions.None);
            asyncBootProperty = new ConfigurationProperty(AsyncBootPropertyName, typeof(bool), false, Converters.Boolean, null, ConfigurationPropertyOptions.None);
            // The collection properties use the constructor without converter or validator and are
            // not required, so a section may leave them out.
            dependenciesProperty = new ConfigurationProperty(DependenciesPropertyName, typeof(DependencySettingsCollection), null, ConfigurationPropertyOptions.None);
            assembliesProperty = new ConfigurationProperty(AssembliesPropertyName, typeof(AssemblySettingsCollection), null, ConfigurationPropertyOptions.None);
            moduleIdProperty = new ConfigurationProperty(IdPropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
            descriptionProperty = new ConfigurationProperty(DescriptionPropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, null, ConfigurationPropertyOptions.None);
            vendorProperty = new ConfigurationProperty(VendorPropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, null, ConfigurationPropertyOptions.None);
            versionProperty = new ConfigurationProperty(VersionPropertyName, typeof(string), null, Converters.WhiteSpaceTrimString, Validators.NonEmptyString, ConfigurationPropertyOptions.IsRequired);
            headersProperty = new ConfigurationProperty(HeadersPropertyName, typeof(HeaderSettingsCollection), null, ConfigurationPropertyOptions.None);

            // Only the properties added here belong to the set that Properties returns.
            properties.Add(nameProperty);
            properties.Add(typeProperty);
            properties.Add(onDemandProperty);
            properties.Add(asyncBootProperty);
            properties.Add(dependenciesProperty);
            properties.Add(assembliesProperty);
            properties.Add(moduleIdProperty);
            properties.Add(descriptionProperty);
            properties.Add(vendorProperty);
            properties.Add(versionProperty);
            properties.Add(headersProperty);
        }
        #endregion
    }
}
