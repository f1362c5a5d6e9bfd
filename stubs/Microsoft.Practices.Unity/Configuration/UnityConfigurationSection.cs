// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// the "unity" configuration section. Reads <alias>, <namespace>, <assembly>, <sectionExtension>
// and <container> elements; Configure applies one container element to a container.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using Microsoft.Practices.Unity.Configuration.ConfigurationHelpers;

namespace Microsoft.Practices.Unity.Configuration
{
    public class UnityConfigurationSection : ConfigurationSection
    {
        private readonly List<ContainerElement> containers = new List<ContainerElement>();
        private readonly Dictionary<string, Type> extensionElements = new Dictionary<string, Type>();

        /// <summary>The section being read (set while DeserializeSection runs, e.g. for section extensions).</summary>
        public static UnityConfigurationSection CurrentSection { get; private set; }

        public IEnumerable<ContainerElement> Containers
        {
            get { return containers; }
        }

        internal Dictionary<string, string> Aliases { get; } = new Dictionary<string, string>();

        internal List<string> Namespaces { get; } = new List<string>();

        internal List<string> Assemblies { get; } = new List<string>();

        public IUnityContainer Configure(IUnityContainer container)
        {
            return Configure(container, string.Empty);
        }

        /// <summary>Applies the container element named <paramref name="configuredContainerName"/> ("" is the unnamed one).</summary>
        public IUnityContainer Configure(IUnityContainer container, string configuredContainerName)
        {
            TypeResolver.SetAliases(this);
            var element = containers.FirstOrDefault(c => c.Name == (configuredContainerName ?? string.Empty))
                ?? throw new ArgumentException("The unity configuration section has no container named '" + configuredContainerName + "'.", nameof(configuredContainerName));
            element.ConfigureContainer(container);
            return container;
        }

        protected override void DeserializeSection(XmlReader reader)
        {
            var previous = CurrentSection;
            CurrentSection = this;
            try
            {
                reader.MoveToContent();
                DeserializeElement(reader, false);
            }
            finally
            {
                CurrentSection = previous;
            }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            return name == "xmlns" || name.StartsWith("xmlns:", StringComparison.Ordinal);
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            switch (elementName)
            {
                case "alias":
                    var alias = DeserializableConfigurationElement.Read<AliasElement>(reader);
                    Aliases[alias.Alias] = alias.TypeName;
                    return true;
                case "namespace":
                    Namespaces.Add(DeserializableConfigurationElement.Read<NamespaceElement>(reader).Name);
                    return true;
                case "assembly":
                    Assemblies.Add(DeserializableConfigurationElement.Read<NamespaceElement>(reader).Name);
                    return true;
                case "sectionExtension":
                    // Runs at once, so the element names it adds can be used further down the section.
                    var typeName = DeserializableConfigurationElement.Read<SectionExtensionElement>(reader).TypeName;
                    var extension = (SectionExtension)Activator.CreateInstance(TypeResolver.ResolveType(typeName, this));
                    extension.AddExtensions(new SectionExtensionContext(this));
                    return true;
                case "container":
                    containers.Add(DeserializableConfigurationElement.Read<ContainerElement>(reader));
                    return true;
                default:
                    return false;
            }
        }

        internal void AddExtensionElement(string tag, Type elementType)
        {
            extensionElements[tag] = elementType;
        }

        /// <summary>Reads an element added by a section extension if it is a <typeparamref name="TBase"/>; null otherwise.</summary>
        internal static TBase ReadExtensionElement<TBase>(string elementName, XmlReader reader) where TBase : DeserializableConfigurationElement
        {
            Type type = null;
            if (CurrentSection == null || !CurrentSection.extensionElements.TryGetValue(elementName, out type) || !typeof(TBase).IsAssignableFrom(type))
            {
                return null;
            }
            var element = (TBase)Activator.CreateInstance(type);
            element.Deserialize(reader);
            return element;
        }
    }

    /// <summary>Adds element names to the section; registered with &lt;sectionExtension type="..."/&gt;.</summary>
    public abstract class SectionExtension
    {
        public abstract void AddExtensions(SectionExtensionContext context);
    }

    public class SectionExtensionContext
    {
        private readonly UnityConfigurationSection section;

        internal SectionExtensionContext(UnityConfigurationSection section)
        {
            this.section = section;
        }

        /// <summary>
        /// Makes &lt;<paramref name="tag"/>&gt; usable: inside &lt;container&gt; for a ContainerConfiguringElement,
        /// inside &lt;register&gt; for an InjectionMemberElement, inside &lt;param&gt;/&lt;property&gt; for a ParameterValueElement.
        /// </summary>
        public void AddElement<TElement>(string tag) where TElement : DeserializableConfigurationElement
        {
            section.AddExtensionElement(tag, typeof(TElement));
        }
    }

    /// <summary>Resolves type names of the configuration: aliases of the section, then full names, then namespace + assembly combinations.</summary>
    public static class TypeResolver
    {
        private static readonly Dictionary<string, Type> BuiltInAliases = new Dictionary<string, Type>
        {
            { "singleton", typeof(ContainerControlledLifetimeManager) },
            { "hierarchical", typeof(HierarchicalLifetimeManager) },
        };

        private static UnityConfigurationSection aliasSection;

        /// <summary>Makes the aliases, namespaces and assemblies of <paramref name="section"/> the ones used by ResolveType.</summary>
        public static void SetAliases(UnityConfigurationSection section)
        {
            aliasSection = section;
        }

        public static Type ResolveType(string typeNameOrAlias)
        {
            return ResolveType(typeNameOrAlias, aliasSection);
        }

        internal static Type ResolveType(string name, UnityConfigurationSection section)
        {
            string aliased;
            if (section != null && section.Aliases.TryGetValue(name, out aliased))
            {
                name = aliased;
            }
            Type type;
            if (BuiltInAliases.TryGetValue(name, out type))
            {
                return type;
            }
            type = Type.GetType(name, false);
            if (type == null && section != null)
            {
                type = section.Namespaces
                    .SelectMany(ns => section.Assemblies.Select(asm => Type.GetType(ns + "." + name + ", " + asm, false)))
                    .FirstOrDefault(t => t != null);
            }
            return type ?? throw new InvalidOperationException("The type name or alias '" + name + "' could not be resolved.");
        }
    }
}
