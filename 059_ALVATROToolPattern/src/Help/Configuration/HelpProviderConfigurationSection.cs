/*
 * Defines a configuration section that holds one required provider element. Its property
 * collection is built once in the static constructor and shared by every instance.
 */
using System.Configuration;

namespace ALVATRO.ToolPattern.Help.Configuration
{
	public class HelpProviderConfigurationSection : ConfigurationSection
	{
		#region Constants

		private const string ProviderPropertyName = "provider";

		#endregion

		#region Static Fields

		private static readonly ConfigurationPropertyCollection properties;
		private static readonly ConfigurationProperty ProviderProperty;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the collection of <see cref="Properties"/>.
		/// </summary>
		/// <value>The Collection of <see cref="Properties"/> instances.</value>
		protected override ConfigurationPropertyCollection Properties
		{
			// Because this override returns the prebuilt collection, the static ProviderProperty,
			// not the attribute on Provider, defines how the section is read.
			get { return properties; }
		}

		[ConfigurationProperty(ProviderPropertyName, IsRequired = true)]
		public HelpProviderElement Provider
		{
			get { return (HelpProviderElement)base[ProviderProperty]; }
			set { base[ProviderProperty] = value; }
		}

		#endregion

		#region Constructors

		static HelpProviderConfigurationSection()
		{
			properties = new ConfigurationPropertyCollection();
			// With no default and IsRequired set, loading the section fails when the provider
			// element is missing.
			ProviderProperty = new ConfigurationProperty(ProviderPropertyName, typeof(HelpProviderElement), null, ConfigurationPropertyOptions.IsRequired);
			properties.Add(ProviderProperty);
		}

		#endregion
	}
}
