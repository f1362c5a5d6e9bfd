/*
 * Extends a container configuring element so that nested global and local child elements each name
 * a configuration file whose container setup is applied to a container. During deserialization,
 * unrecognized global or local children are parsed into ConfigFileElement instances and queued in
 * declaration order. ConfigureContainer then replays them in that order, and SerializeContent
 * writes them back after the base content. Global files are resolved against the application base
 * directory, and their accessors are cached per full path across all instances. Local files are
 * resolved against the directory of the configuration file that declared the element.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using ALVATRO.ToolPattern.Configuration;
using static ALVATRO.ToolPattern.Configuration.Converters;
using static ALVATRO.ToolPattern.Configuration.Validators;
using ALVATRO.ToolPattern.Modularity;

namespace ALVATRO.ToolPattern.Unity.Configuration
{
    public class ContainerConfigurationElement : ContainerConfiguringElement
    {
        /// <summary>
        /// Parsed child elements in document order; both container configuration and serialization
        /// walk this list, so later files are applied after earlier ones.
        /// </summary>
        private readonly List<ConfigFileElement> commands = new List<ConfigFileElement>();

        /// <summary>
        /// Returns true only for the global and local names, so the configuration system treats
        /// them as consumed; any other name falls back to the base handling, which decides what
        /// happens to it.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            switch (elementName)
            {
                case GlobalConfigElement.GlobalElementName:
                    DeserializeElement<GlobalConfigElement>(reader);
                    return true;
                case LocalConfigElement.LocalElementName:
                    DeserializeElement<LocalConfigElement>(reader);
                    return true;
                default:
                    return base.OnDeserializeUnrecognizedElement(elementName, reader);
            }
        }

        /// <summary>
        /// Creates an empty element of the requested kind, lets it read its own attributes from the
        /// reader, and only then records it.
        /// </summary>
        private void DeserializeElement<TElement>(XmlReader reader)
          where TElement : ConfigFileElement, new()
        {
            TElement element = new TElement();

            element.DeserializeElement(reader);
            commands.Add(element);
        }

        /// <summary>
        /// Applies each queued file element in turn; an exception from one element ends the loop,
        /// and files applied before it stay applied.
        /// </summary>
        protected override void ConfigureContainer(IUnityContainer container)
        {
            foreach (ConfigFileElement command in commands)
            {
                command.ConfigureContainer(container);
            }
        }

        /// <summary>
        /// Base content is written first, then each file element as its own child, in the order the
        /// elements were read.
        /// </summary>
        public override void SerializeContent(XmlWriter writer)
        {
            base.SerializeContent(writer);

            foreach (ConfigFileElement command in commands)
            {
                command.SerializeElement(writer);
            }
        }

        /// <summary>
        /// Shared shape of a global or local child: one required file attribute, plus an element
        /// name and a container step supplied by each subclass.
        /// </summary>
        internal abstract class ConfigFileElement : ConfigurationElement
        {
            private const string FilePropertyName = "file";
            private static readonly ConfigurationPropertyCollection properties;
            private static readonly ConfigurationProperty fileProperty;

            /// <summary>
            /// Builds the property collection once per type; the file property is required, has no
            /// default, uses WhiteSpaceTrimString as its type converter and uses NonEmptyString as
            /// its validator.
            /// </summary>
            static ConfigFileElement()
            {
                properties = new ConfigurationPropertyCollection();
                fileProperty = new ConfigurationProperty(
                    FilePropertyName,
                    typeof(string),
                    null,
                    WhiteSpaceTrimString,
                    NonEmptyString,
                    ConfigurationPropertyOptions.IsRequired);
                properties.Add(fileProperty);
            }

            protected abstract string ElementName { get; }

            protected override ConfigurationPropertyCollection Properties => properties;

            protected string File => (string)this[fileProperty];

            /// <summary>
            /// Exposes the protected base deserializer to the containing element.
            /// </summary>
            internal void DeserializeElement(XmlReader reader)
            {
                DeserializeElement(reader, false);
            }

            /// <summary>
            /// The base SerializeElement writes only this element's attributes and content, so the
            /// tag named by ElementName is opened and closed around it here.
            /// </summary>
            internal void SerializeElement(XmlWriter writer)
            {
                writer.WriteStartElement(ElementName);
                SerializeElement(writer, false);
                writer.WriteEndElement();
            }

            public abstract void ConfigureContainer(IUnityContainer container);
        }

        private class GlobalConfigElement : ConfigFileElement
        {
            /// <summary>
            /// Static, so every global element in the application domain shares one accessor per
            /// distinct file path.
            /// </summary>
            private static readonly AccessorCache cache = new AccessorCache();
            internal const string GlobalElementName = "global";

            protected override string ElementName => GlobalElementName;

            private class AccessorCache
            {
                private readonly object syncObject = new object();
                /// <summary>
                /// Keys compare case-insensitively, so paths that differ only in letter case share
                /// one accessor.
                /// </summary>
                private readonly Dictionary<string, IConfigurationAccessor> dictionary = new Dictionary<string, IConfigurationAccessor>(System.StringComparer.InvariantCultureIgnoreCase);

                internal IConfigurationAccessor this[string path]
                {
                    get
                    {
                        IConfigurationAccessor result;

                        // The path is read under the same lock as Add, so no read runs while
                        // another thread stores a path.
                        lock (syncObject)
                        {
                            // The first request for a path creates and stores the accessor; later
                            // requests for that path, in any casing, return the same instance.
                            if (!dictionary.TryGetValue(path, out result))
                            {
                                result = new FileConfigurationAccessor(path);
                                dictionary.Add(path, result);
                            }
                        }

                        return result;
                    }
                }
            }

            public override void ConfigureContainer(IUnityContainer container)
            {
                // The file value is combined with the application base directory and normalized,
                // so relative names and names containing '..' map to one cache key; an absolute
                // file value replaces the base directory in Path.Combine.
                container.Configure(cache[Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, File))]);
            }
        }

        private class LocalConfigElement : ConfigFileElement
        {
            internal const string LocalElementName = "local";

            protected override string ElementName => LocalElementName;

            public override void ConfigureContainer(IUnityContainer container)
            {
                // Resolves the file relative to the directory of the configuration file that held
                // this element, and builds a new accessor on every call without caching.
                var configurationAccessor = new ConfigurationAccessor(Path.GetDirectoryName(ElementInformation.Source), File, container);
                container.Configure(configurationAccessor);
            }

            private class ConfigurationAccessor : FileConfigurationAccessor
            {
                /// <summary>
                /// Container consulted later to find the module whose assembly is used for type
                /// names.
                /// </summary>
                private readonly IUnityContainer container;

                internal ConfigurationAccessor(string directoryPath, string fileName, IUnityContainer container) : base(directoryPath, fileName)
                {
                    this.container = container;
                }

                /// <summary>
                /// Provides the assembly for resolution of type names.
                /// </summary>
                protected override System.Reflection.Assembly ProvideAssembly()
                {
                    // Local configuration currently refers to module configuration only
                    if (container.IsTypeRegistered<IModuleHost>())
                    {
                        // When a module host is registered, the assembly that defines the hosted
                        // module's type is used to resolve type names.
                        return container.Resolve<IModuleHost>().Module.GetType().Assembly;
                    }

                    // Without a module host registration, the base accessor picks the assembly.
                    return base.ProvideAssembly();
                }
            }
        }
    }
}
