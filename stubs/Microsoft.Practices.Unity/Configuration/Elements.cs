// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// the elements of the "unity" section and the base classes that section extensions derive from.
//   <container name="">  <register type="" mapTo="" name="">  <lifetime type="singleton"/>
//     <constructor><param name="" value=""/> or <param name=""><dependency name="" type=""/></param></constructor>
//     <property name="" value=""/>  <method name=""><param .../></method>  </register>  <instance type="" name="" value=""/>  </container>
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Xml;
using Microsoft.Practices.Unity.Configuration.ConfigurationHelpers;

namespace Microsoft.Practices.Unity.Configuration.ConfigurationHelpers
{
    /// <summary>Base of every element of the section.</summary>
    public abstract class DeserializableConfigurationElement : ConfigurationElement
    {
        public virtual void SerializeContent(XmlWriter writer)
        {
        }

        internal void Deserialize(XmlReader reader)
        {
            DeserializeElement(reader, false);
        }

        internal static TElement Read<TElement>(XmlReader reader) where TElement : DeserializableConfigurationElement, new()
        {
            var element = new TElement();
            element.Deserialize(reader);
            return element;
        }
    }

    public static class XmlWriterExtensions
    {
        public static void WriteAttributeIfNotEmpty(this XmlWriter writer, string localName, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                writer.WriteAttributeString(localName, value);
            }
        }
    }
}

namespace Microsoft.Practices.Unity.Configuration
{
    /// <summary>A child of &lt;container&gt; that changes the container when the section is applied.</summary>
    public abstract class ContainerConfiguringElement : DeserializableConfigurationElement
    {
        protected abstract void ConfigureContainer(IUnityContainer container);

        internal void ApplyTo(IUnityContainer container)
        {
            ConfigureContainer(container);
        }
    }

    /// <summary>A child of &lt;register&gt; that yields injection members for the registration.</summary>
    public abstract class InjectionMemberElement : DeserializableConfigurationElement
    {
        public abstract string Key { get; }

        public abstract IEnumerable<InjectionMember> GetInjectionMembers(IUnityContainer container, Type fromType, Type targetType, string name);
    }

    /// <summary>A child of &lt;param&gt; or &lt;property&gt; that gives its value.</summary>
    public abstract class ParameterValueElement : DeserializableConfigurationElement
    {
        public abstract InjectionParameterValue GetInjectionParameterValue(IUnityContainer container, Type parameterType);
    }

    public class ContainerElement : DeserializableConfigurationElement
    {
        private readonly List<ContainerConfiguringElement> items = new List<ContainerConfiguringElement>();

        [ConfigurationProperty("name", DefaultValue = "")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        public IEnumerable<RegisterElement> Registrations
        {
            get { return items.OfType<RegisterElement>(); }
        }

        public IEnumerable<InstanceElement> Instances
        {
            get { return items.OfType<InstanceElement>(); }
        }

        /// <summary>Applies the children in document order.</summary>
        internal void ConfigureContainer(IUnityContainer container)
        {
            // Children run in document order in this stub, so an instance listed before a register
            // is stored first. Unity instead applies container extensions, then registrations,
            // then instances, then other configuring elements.
            items.ForEach(item => item.ApplyTo(container));
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            // An <extension> child is read only if a section extension added that tag. Otherwise
            // the base class rejects it as an unrecognized element. Unity itself reads <extension
            // type=""/> here and adds that container extension.
            var item = elementName == "register" ? Read<RegisterElement>(reader)
                : elementName == "instance" ? Read<InstanceElement>(reader)
                : UnityConfigurationSection.ReadExtensionElement<ContainerConfiguringElement>(elementName, reader);
            if (item != null)
            {
                items.Add(item);
            }
            return item != null;
        }
    }

    public class RegisterElement : ContainerConfiguringElement
    {
        private readonly List<InjectionMemberElement> members = new List<InjectionMemberElement>();

        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }

        [ConfigurationProperty("mapTo", DefaultValue = "")]
        public string MapToName
        {
            get { return (string)this["mapTo"]; }
            set { this["mapTo"] = value; }
        }

        [ConfigurationProperty("name", DefaultValue = "")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>The &lt;lifetime&gt; child, or null (transient).</summary>
        public LifetimeElement Lifetime { get; private set; }

        protected override void ConfigureContainer(IUnityContainer container)
        {
            var from = TypeResolver.ResolveType(TypeName);
            var to = string.IsNullOrEmpty(MapToName) ? from : TypeResolver.ResolveType(MapToName);
            var name = string.IsNullOrEmpty(Name) ? null : Name;
            var injectionMembers = members.SelectMany(m => m.GetInjectionMembers(container, from, to, name)).ToArray();
            container.RegisterType(from, to, name, Lifetime?.CreateLifetimeManager(), injectionMembers);
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            if (elementName == "lifetime")
            {
                Lifetime = Read<LifetimeElement>(reader);
                return true;
            }
            var member = elementName == "constructor" ? Read<ConstructorElement>(reader)
                : elementName == "property" ? Read<PropertyElement>(reader)
                : elementName == "method" ? Read<MethodElement>(reader)
                : UnityConfigurationSection.ReadExtensionElement<InjectionMemberElement>(elementName, reader);
            if (member != null)
            {
                members.Add(member);
            }
            return member != null;
        }
    }

    public class LifetimeElement : DeserializableConfigurationElement
    {
        /// <summary>"singleton", "hierarchical", an alias or a LifetimeManager type name.</summary>
        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }

        internal LifetimeManager CreateLifetimeManager()
        {
            // This stub reads only the "type" attribute, and its built-in lifetime aliases are
            // only singleton and hierarchical. Unity also takes value and typeConverter
            // attributes, and aliases such as transient, perthread and external.
            return (LifetimeManager)Activator.CreateInstance(TypeResolver.ResolveType(TypeName));
        }
    }

    /// <summary>Registers a value given as text, converted to "type" (default string).</summary>
    public class InstanceElement : ContainerConfiguringElement
    {
        [ConfigurationProperty("type", DefaultValue = "")]
        public string TypeName
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }

        [ConfigurationProperty("name", DefaultValue = "")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("value", DefaultValue = "")]
        public string Value
        {
            get { return (string)this["value"]; }
            set { this["value"] = value; }
        }

        protected override void ConfigureContainer(IUnityContainer container)
        {
            var type = string.IsNullOrEmpty(TypeName) ? typeof(string) : TypeResolver.ResolveType(TypeName);
            container.RegisterInstance(type, string.IsNullOrEmpty(Name) ? null : Name, ValueConversion.Convert(Value, type), null);
        }
    }

    internal class ConstructorElement : InjectionMemberElement
    {
        private readonly List<ParameterElement> parameters = new List<ParameterElement>();

        public override string Key
        {
            get { return "constructor"; }
        }

        public override IEnumerable<InjectionMember> GetInjectionMembers(IUnityContainer container, Type fromType, Type targetType, string name)
        {
            var constructor = Select(targetType.GetConstructors())
                ?? throw new ConfigurationErrorsException("The type " + targetType + " has no constructor with the parameters named in the configuration.");
            return new[] { new InjectionConstructor(Values(container, constructor)) };
        }

        /// <summary>Selects the member whose parameter names are exactly the &lt;param&gt; names.</summary>
        protected TMember Select<TMember>(IEnumerable<TMember> members) where TMember : MethodBase
        {
            // Members are matched by parameter count and names only, because ParameterElement here
            // has no "type" attribute, and the first match in reflection order wins. Unity also
            // lets a <param> give a type, to choose between overloads whose parameter names are
            // the same.
            return members.FirstOrDefault(m =>
                m.GetParameters().Length == parameters.Count && parameters.All(p => m.GetParameters().Any(mp => mp.Name == p.Name)));
        }

        protected object[] Values(IUnityContainer container, MethodBase member)
        {
            return member.GetParameters()
                .Select(mp => parameters.First(p => p.Name == mp.Name).GetValue(container, mp.ParameterType) ?? new ResolvedParameter(mp.ParameterType))
                .ToArray();
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            if (elementName != "param")
            {
                return false;
            }
            parameters.Add(Read<ParameterElement>(reader));
            return true;
        }
    }

    /// <summary>&lt;method&gt;: like &lt;constructor&gt;, a method called after construction, chosen by its name too.</summary>
    internal class MethodElement : ConstructorElement
    {
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        public override string Key
        {
            get { return "method:" + Name; }
        }

        public override IEnumerable<InjectionMember> GetInjectionMembers(IUnityContainer container, Type fromType, Type targetType, string name)
        {
            var method = Select(targetType.GetMethods().Where(m => m.Name == Name))
                ?? throw new ConfigurationErrorsException("The type " + targetType + " has no method " + Name + " with the parameters named in the configuration.");
            return new[] { new InjectionMethod(Name, Values(container, method)) };
        }
    }

    /// <summary>&lt;param&gt;: a "value" attribute, a value child element, or nothing (resolve the parameter type).</summary>
    internal class ParameterElement : DeserializableConfigurationElement
    {
        private ParameterValueElement valueElement;

        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("value", DefaultValue = "")]
        public string Value
        {
            get { return (string)this["value"]; }
            set { this["value"] = value; }
        }

        internal InjectionParameterValue GetValue(IUnityContainer container, Type type)
        {
            return ValueConversion.GetValue(valueElement, Value, container, type);
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            valueElement = ValueConversion.ReadValueElement(elementName, reader);
            return valueElement != null;
        }
    }

    /// <summary>&lt;property&gt;: like &lt;param&gt;, for a property set after construction.</summary>
    internal class PropertyElement : InjectionMemberElement
    {
        private ParameterValueElement valueElement;

        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("value", DefaultValue = "")]
        public string Value
        {
            get { return (string)this["value"]; }
            set { this["value"] = value; }
        }

        public override string Key
        {
            get { return "property:" + Name; }
        }

        public override IEnumerable<InjectionMember> GetInjectionMembers(IUnityContainer container, Type fromType, Type targetType, string name)
        {
            var property = targetType.GetProperty(Name) ?? throw new ConfigurationErrorsException("The type " + targetType + " has no property " + Name + ".");
            var value = ValueConversion.GetValue(valueElement, Value, container, property.PropertyType);
            return new[] { value == null ? new InjectionProperty(Name) : new InjectionProperty(Name, value) };
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            valueElement = ValueConversion.ReadValueElement(elementName, reader);
            return valueElement != null;
        }
    }

    /// <summary>&lt;dependency name="" type=""/&gt;: resolve from the container (type defaults to the parameter type).</summary>
    internal class DependencyElement : ParameterValueElement
    {
        [ConfigurationProperty("name", DefaultValue = "")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("type", DefaultValue = "")]
        public string TypeName
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }

        public override InjectionParameterValue GetInjectionParameterValue(IUnityContainer container, Type parameterType)
        {
            var type = string.IsNullOrEmpty(TypeName) ? parameterType : TypeResolver.ResolveType(TypeName);
            return new ResolvedParameter(type, string.IsNullOrEmpty(Name) ? null : Name);
        }
    }

    /// <summary>&lt;value value=""/&gt;: the text converted to the parameter type.</summary>
    internal class ValueElement : ParameterValueElement
    {
        [ConfigurationProperty("value", IsRequired = true)]
        public string Value
        {
            get { return (string)this["value"]; }
            set { this["value"] = value; }
        }

        public override InjectionParameterValue GetInjectionParameterValue(IUnityContainer container, Type parameterType)
        {
            return new InstanceValue(ValueConversion.Convert(Value, parameterType));
        }
    }

    internal class AliasElement : DeserializableConfigurationElement
    {
        [ConfigurationProperty("alias", IsRequired = true)]
        public string Alias
        {
            get { return (string)this["alias"]; }
            set { this["alias"] = value; }
        }

        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }
    }

    /// <summary>Used for both &lt;namespace name=""/&gt; and &lt;assembly name=""/&gt;.</summary>
    internal class NamespaceElement : DeserializableConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }
    }

    internal class SectionExtensionElement : DeserializableConfigurationElement
    {
        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }
    }

    internal static class ValueConversion
    {
        internal static ParameterValueElement ReadValueElement(string elementName, XmlReader reader)
        {
            // This stub reads only <dependency>, <value> and tags added by section extensions.
            // Unity also has <array> and <optional> value elements.
            return elementName == "dependency" ? DeserializableConfigurationElement.Read<DependencyElement>(reader)
                : elementName == "value" ? DeserializableConfigurationElement.Read<ValueElement>(reader)
                : UnityConfigurationSection.ReadExtensionElement<ParameterValueElement>(elementName, reader);
        }

        /// <summary>The value of a &lt;param&gt; or &lt;property&gt;; null when neither a value element nor a value attribute is given.</summary>
        internal static InjectionParameterValue GetValue(ParameterValueElement element, string value, IUnityContainer container, Type type)
        {
            return element?.GetInjectionParameterValue(container, type)
                ?? (string.IsNullOrEmpty(value) ? null : new InstanceValue(Convert(value, type)));
        }

        internal static object Convert(string value, Type type)
        {
            return type.IsAssignableFrom(typeof(string)) ? value : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
        }
    }
}
