/*
 * Exposes the "help" configuration section, which the base class loads through the injected
 * accessor, as a typed HelpProviderConfigurationSection.
 */
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Help.Configuration
{
	public class HelpProviderConfiguration : ConfigurationBase<HelpProviderConfigurationSection>, IHelpProviderConfiguration
	{
		public HelpProviderConfigurationSection ProviderConfiguration
		{
			get { return Section; }
		}

		public HelpProviderConfiguration(IConfigurationAccessor configurationAccessor) : base(configurationAccessor, "help", true)
		{
		}
	}
}
