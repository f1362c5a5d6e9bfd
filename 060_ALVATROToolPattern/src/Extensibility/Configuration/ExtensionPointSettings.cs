/*
 * Configuration element for one extension point, carrying only the required "contractName"
 * attribute. The attribute is declared twice: in code, through the static collection returned by
 * Properties, and through attributes on the accessor, which require a string of at least one
 * character. The accessor reads and writes through the static property object.
 */
using System.ComponentModel;
using System.Configuration;

using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Extensibility.Configuration
{
	public class ExtensionPointSettings : ConfigurationElement
	{
		private static readonly ConfigurationProperty contractNameProperty =
			new ConfigurationProperty(ContractNamePropertyName, typeof(string), null,
				Converters.WhiteSpaceTrimString, Validators.NonEmptyString,
				ConfigurationPropertyOptions.IsRequired);
		private const string ContractNamePropertyName = "contractName"; 

		private static readonly ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();
		
		protected override ConfigurationPropertyCollection Properties {
			get { return _properties; }
		}

		[ConfigurationProperty(ContractNamePropertyName, IsRequired=true)]
		[TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
		[StringValidator(MinLength=1)]
		public string ContractName {
			get { return (string)base[contractNameProperty]; }
			set { base[contractNameProperty] = value; }
		}

		static ExtensionPointSettings()
		{
			// Static initializers have already run here, so contractNameProperty exists when it is
			// added.
			_properties.Add(contractNameProperty);
		}
	}
}
