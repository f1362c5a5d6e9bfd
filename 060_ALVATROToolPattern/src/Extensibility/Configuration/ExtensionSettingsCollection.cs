using System.Configuration;

namespace ALVATRO.ToolPattern.Extensibility.Configuration
{
	/// <summary>
	/// The "extensions" collection. Keyed by contract, type and name together, so one contract may
	/// have many extensions but the same extension is listed once.
	/// </summary>
	[ConfigurationCollection(typeof(ExtensionSettings))]
	public class ExtensionSettingsCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new ExtensionSettings();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			ExtensionSettings settings = (ExtensionSettings)element;
			// Example: "contract|Ns.Type, Asm|name"; a missing part gives an empty segment.
			return string.Join("|", settings.ContractName, settings.Type != null ? settings.Type.AssemblyQualifiedName : null, settings.Name);
		}
	}
}
