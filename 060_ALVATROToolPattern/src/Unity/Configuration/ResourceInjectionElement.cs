/*
 * Injection member element that turns its name attribute into one ResourceMember for the
 * registration, without using the container or types passed in.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using Microsoft.Practices.Unity.Configuration.ConfigurationHelpers;

namespace ALVATRO.ToolPattern.Unity.Configuration
{
    public class ResourceInjectionElement : InjectionMemberElement
    {
        private const string DependencyNameProperty = "name";

        [ConfigurationProperty(DependencyNameProperty)]
        public string Name
        {
            get { return (string)this[DependencyNameProperty]; }
            set { this[DependencyNameProperty] = value; }
        }

        /// <summary>
        /// The key embeds the name, so resource elements with different names get different keys.
        /// </summary>
        public override string Key => "ResourceInjectionElement " + Name;

        public override IEnumerable<InjectionMember> GetInjectionMembers(IUnityContainer container, Type fromType, Type targetType, string name)
        {
            // An unset name is passed through unchanged to ResourceMember.
            return new[] { new ResourceMember(Name) };
        }

        public override void SerializeContent(XmlWriter writer)
        {
            base.SerializeContent(writer);
            writer.WriteAttributeIfNotEmpty(DependencyNameProperty, Name);
        }
    }
}
