/*
 * Unity configuration element that injects an extension point named by its required "name"
 * attribute. It reads the generic argument called TContract from the target type. It then passes
 * that type and the name to an ExtensionPointInjectionValue, which resolves the point at build
 * time.
 */
using System.Configuration;
using System.Xml;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using Microsoft.Practices.Unity.Utility;

namespace ALVATRO.ToolPattern.Extensibility.Configuration
{
	public class ExtensionPointDependencyElement : ParameterValueElement
	{
		private const string NameProperty = "name";

		[ConfigurationProperty(NameProperty, IsRequired = true)]
		public string Name
		{
			get { return (string)base[NameProperty]; }
			set { base[NameProperty] = value; }
		}

		public override InjectionParameterValue GetInjectionParameterValue(IUnityContainer container, System.Type targetType)
		{
			var contractType = new ReflectionHelper(targetType).GetNamedGenericParameter("TContract");

			return new ExtensionPointInjectionValue(targetType, contractType, Name);
		}

		public override void SerializeContent(XmlWriter writer)
		{
			base.SerializeContent(writer);
			// Writes the name after the base content so the attribute survives when the
			// configuration is saved.
			writer.WriteAttributeString(NameProperty, Name);
		}
	}
}
