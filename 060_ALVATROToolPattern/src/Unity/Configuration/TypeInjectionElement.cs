/*
 * Injection member element whose required type attribute names an InjectionMember subclass; the
 * container builds an instance of that type, which becomes the single injection member this
 * element contributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Xml;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

namespace ALVATRO.ToolPattern.Unity.Configuration
{
    public class TypeInjectionElement : InjectionMemberElement
    {
        private const string InjectionTypePropertyName = "type";

        [ConfigurationProperty(InjectionTypePropertyName, IsRequired = true)]
        [TypeConverter(typeof(TypeNameConverter))]
        [SubclassTypeValidator(typeof(InjectionMember))]
        public Type InjectionType
        {
            get { return (Type)this[InjectionTypePropertyName]; }
            set { this[InjectionTypePropertyName] = value; }
        }

        public override string Key => "TypeInjectionElement " + InjectionType;

        public override IEnumerable<InjectionMember> GetInjectionMembers(IUnityContainer container, Type fromType, Type targetType, string name)
        {
            // The type is built through the container rather than constructed directly; the cast
            // relies on the SubclassTypeValidator check on the type attribute.
            return new[] { (InjectionMember)container.Build(InjectionType) };
        }

        public override void SerializeContent(XmlWriter writer)
        {
            base.SerializeContent(writer);
            // Written as the assembly-qualified name, so the type attribute holds the full name
            // even when it was read from an alias.
            writer.WriteAttributeString(InjectionTypePropertyName, InjectionType.AssemblyQualifiedName);
        }
    }
}
