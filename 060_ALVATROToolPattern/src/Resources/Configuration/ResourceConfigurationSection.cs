/*
 * Builds the "resources" section from hand-made property tables. Each element type keeps a static
 * ConfigurationPropertyCollection, fills it in its static constructor and returns it from
 * Properties, so the configuration system reads only the properties listed there. The section
 * holds one default collection of entries, each giving a key and a type, and the collection keys
 * an entry by both of them.
 */
using System;
using System.Configuration;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Resources.Configuration
{
    /// <summary>
    /// The "resources" section: a collection of <c>&lt;add key="..." type="..." /&gt;</c> entries.
    /// </summary>
    public class ResourceConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// An empty name together with IsDefaultCollection lets the add entries sit directly inside
        /// the section element, with no wrapping element around them.
        /// </summary>
        private const string MappingsPropertyName = "";

        private static readonly ConfigurationProperty mappingsProperty =
            new ConfigurationProperty(MappingsPropertyName, typeof(ResourceMappingSettingsCollection), null,
                ConfigurationPropertyOptions.IsDefaultCollection);

        private static readonly ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        public ResourceMappingSettingsCollection Mappings
        {
            get { return (ResourceMappingSettingsCollection)base[mappingsProperty]; }
        }

        /// <summary>
        /// Static field initializers run before this body, so mappingsProperty is already built
        /// when it is added here.
        /// </summary>
        static ResourceConfigurationSection()
        {
            _properties.Add(mappingsProperty);
        }
    }

    /// <summary>
    /// The entries of the "resources" section; a key may be listed with several resource classes.
    /// </summary>
    [ConfigurationCollection(typeof(ResourceMappingSettings))]
    public class ResourceMappingSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ResourceMappingSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            ResourceMappingSettings settings = (ResourceMappingSettings)element;
            // The element key joins the resource key and the type's assembly-qualified name, so
            // key "a" listed with two different classes gives two distinct entries; a null type
            // adds empty text, giving "a|".
            return string.Join("|", settings.Key, settings.Type != null ? settings.Type.AssemblyQualifiedName : null);
        }
    }

    /// <summary>
    /// One mapping of a resource key to a resource class.
    /// </summary>
    public class ResourceMappingSettings : ConfigurationElement
    {
        /// <summary>
        /// The key attribute is required, and its value passes through the named converter and
        /// validator before use.
        /// </summary>
        private static readonly ConfigurationProperty keyProperty =
            new ConfigurationProperty("key", typeof(string), null,
                Converters.WhiteSpaceTrimString, Validators.NonEmptyString,
                ConfigurationPropertyOptions.IsRequired);

        /// <summary>
        /// The type attribute is required, and the named converter turns its text into a Type, so
        /// the Type property returns a Type object rather than a name.
        /// </summary>
        private static readonly ConfigurationProperty typeProperty =
            new ConfigurationProperty("type", typeof(Type), null,
                Converters.TypeName, null,
                ConfigurationPropertyOptions.IsRequired);

        private static readonly ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        public string Key
        {
            get { return (string)base[keyProperty]; }
        }

        public Type Type
        {
            get { return (Type)base[typeProperty]; }
        }

        static ResourceMappingSettings()
        {
            _properties.Add(keyProperty);
            _properties.Add(typeProperty);
        }
    }
}
