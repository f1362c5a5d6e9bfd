using System;
using System.Configuration;

using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Extensibility.Configuration
{
	/// <summary>
	/// One configured extension: the contract it is exported under and the type and optional
	/// registration name it is resolved with.
	/// </summary>
	public class ExtensionSettings : ConfigurationElement
	{
		private const string ContractNamePropertyName = "contractName";
		private const string TypePropertyName = "type";
		private const string NamePropertyName = "name";

		private static readonly ConfigurationProperty contractNameProperty =
			new ConfigurationProperty(ContractNamePropertyName, typeof(string), null,
				Converters.WhiteSpaceTrimString, Validators.NonEmptyString,
				ConfigurationPropertyOptions.IsRequired);

		/// <summary>
		/// The type name is turned into a <see cref="System.Type"/> while the section is read, so an
		/// unknown type fails the section.
		/// </summary>
		private static readonly ConfigurationProperty typeProperty =
			new ConfigurationProperty(TypePropertyName, typeof(Type), null,
				Converters.TypeName, null,
				ConfigurationPropertyOptions.IsRequired);

		private static readonly ConfigurationProperty nameProperty =
			new ConfigurationProperty(NamePropertyName, typeof(string), null,
				Converters.WhiteSpaceTrimString, null,
				ConfigurationPropertyOptions.None);

		private static readonly ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();

		protected override ConfigurationPropertyCollection Properties {
			get { return _properties; }
		}

		public string ContractName {
			get { return (string)base[contractNameProperty]; }
		}

		public Type Type {
			get { return (Type)base[typeProperty]; }
		}

		/// <summary>
		/// The registration name; <c>null</c> when absent or empty, which selects the default
		/// registration.
		/// </summary>
		public string Name {
			get {
				string name = (string)base[nameProperty];
				return string.IsNullOrEmpty(name) ? null : name;
			}
		}

		static ExtensionSettings()
		{
			_properties.Add(contractNameProperty);
			_properties.Add(typeProperty);
			_properties.Add(nameProperty);
		}
	}
}
