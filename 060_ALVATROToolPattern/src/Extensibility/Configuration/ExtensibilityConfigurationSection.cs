/*
 * Defines the configuration section that holds two optional child collections, "extensionPoints"
 * and "extensions". Both are declared in code: the static constructor adds the two property
 * objects to a shared collection, which the Properties override returns. The typed accessors read
 * and write through those same property objects.
 */
using System.Configuration;

namespace ALVATRO.ToolPattern.Extensibility.Configuration
{
	public class ExtensibilityConfigurationSection : ConfigurationSection
	{
		private static readonly ConfigurationProperty extensionPointsProperty =
			new ConfigurationProperty(ExtensionPointsPropertyName, typeof(ExtensionPointSettingsCollection), null,
				ConfigurationPropertyOptions.None);
		private const string ExtensionPointsPropertyName = "extensionPoints";
		
		private static readonly ConfigurationProperty extensionsProperty =
			new ConfigurationProperty(ExtensionsPropertyName, typeof(ExtensionSettingsCollection), null,
				ConfigurationPropertyOptions.None);
		private const string ExtensionsPropertyName = "extensions";

		/// <summary>
		/// Shared by every instance of the section and filled once by the static constructor,
		/// before any instance can read it.
		/// </summary>
		private static readonly  ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();

		protected override ConfigurationPropertyCollection Properties {
			get { return _properties; }
		}

		[ConfigurationProperty(ExtensionPointsPropertyName)]
		public ExtensionPointSettingsCollection ExtensionPoints {
			get { return (ExtensionPointSettingsCollection)base[extensionPointsProperty]; }
			set { base[extensionPointsProperty] = value; }
		}
		
		[ConfigurationProperty(ExtensionsPropertyName)]
		public ExtensionSettingsCollection Extensions {
			get { return (ExtensionSettingsCollection)base[extensionsProperty]; }
			set { base[extensionsProperty] = value; }
		}
		
		/// <summary>
		/// Runs after the static field initializers, so both property objects already exist when
		/// they are added here; a new child collection needs both a field and an Add call.
		/// </summary>
		static ExtensibilityConfigurationSection()
		{
			_properties.Add(extensionPointsProperty);
			_properties.Add(extensionsProperty);
		}
	}
}
