using System.Configuration;

namespace ALVATRO.ToolPattern.Extensibility.Configuration
{
	/// <summary>
	/// The "extensionPoints" collection. Keyed by contract name, so each contract is declared
	/// once.
	/// </summary>
	[ConfigurationCollection(typeof(ExtensionPointSettings))]
	public class ExtensionPointSettingsCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new ExtensionPointSettings();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((ExtensionPointSettings)element).ContractName;
		}
	}
}
