/*
 * Unity configuration element that reads the required key and name attributes and turns them into
 * a LocalizedDataInjectionValue for the parameter's type.
 */
namespace ALVATRO.ToolPattern.Localization.Configuration
{
    using System.Configuration;
    using System.Xml;

    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;

    public class LocalizedDataDependencyElement : ParameterValueElement
    {
        private const string ResourceKeyProperty = "key";
        private const string NameProperty = "name";
        
        [ConfigurationProperty(ResourceKeyProperty, IsRequired = true)]
        public string ResourceKey 
        { 
            get
            {
                return (string)base[ResourceKeyProperty];
            }
            set
            {
                base[ResourceKeyProperty] = value;
            }
        }

        [ConfigurationProperty(NameProperty, IsRequired = true)]
        public string Name
        {
            get
            {
                return (string)base[NameProperty];
            }
            set
            {
                base[NameProperty] = value;
            }
        }

        /// <summary>
        /// The parameter type and both attributes are passed through unchanged; the container
        /// argument is not used.
        /// </summary>
        public override InjectionParameterValue GetInjectionParameterValue(
            IUnityContainer container, 
            System.Type parameterType)
        {
            return new LocalizedDataInjectionValue(parameterType, this.ResourceKey, this.Name);
        }

        /// <summary>
        /// Writes the base content first, then both attributes under the same names the
        /// ConfigurationProperty attributes read, so the element round-trips.
        /// </summary>
        public override void SerializeContent(XmlWriter writer)
        {
            base.SerializeContent(writer);
            writer.WriteAttributeString(ResourceKeyProperty, this.ResourceKey);
            writer.WriteAttributeString(NameProperty, this.Name);
        }
    }
}
