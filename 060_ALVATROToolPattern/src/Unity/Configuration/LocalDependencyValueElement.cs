/*
 * Parameter value element that supplies a LocalResolvedParameter built from an optional name
 * attribute and an optional type attribute, writing both back as attributes only when they are
 * non-empty.
 */
using System;
using System.Configuration;
using System.Xml;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using Microsoft.Practices.Unity.Configuration.ConfigurationHelpers;

namespace ALVATRO.ToolPattern.Unity.Configuration
{
    public class LocalDependencyValueElement : ParameterValueElement
    {
        private const string NameProperty = "name";
        private const string TypeNameProperty = "type";

        [ConfigurationProperty(NameProperty)]
        public string Name
        {
            get { return (string)this[NameProperty]; }
            set { this[NameProperty] = value; }
        }

        [ConfigurationProperty(TypeNameProperty)]
        public string TypeName
        {
            get { return (string)this[TypeNameProperty]; }
            set { this[TypeNameProperty] = value; }
        }

        public override InjectionParameterValue GetInjectionParameterValue(IUnityContainer container, Type targetType)
        {
            // An empty type attribute falls back to the target type of the parameter; otherwise
            // the type name goes through TypeResolver, so aliases defined in the section can be
            // used.
            return new LocalResolvedParameter(string.IsNullOrEmpty(TypeName) ? targetType : TypeResolver.ResolveType(TypeName), Name);
        }

        public override void SerializeContent(XmlWriter writer)
        {
            base.SerializeContent(writer);

            writer.WriteAttributeIfNotEmpty(NameProperty, Name);
            writer.WriteAttributeIfNotEmpty(TypeNameProperty, TypeName);
        }
    }
}
