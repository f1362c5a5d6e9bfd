using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration.Configuration
{
	/// <summary>
	/// Provides configuration access to the "collaboration" section in configuration.
	/// </summary>
	internal class CollaborativeSectionConfiguration
		: ConfigurationBase<CollaborativeSection>
	{
		/// <summary>
		/// This binds to the "collaboration" section of configuration.
		/// </summary>
		internal CollaborativeSectionConfiguration(IConfigurationAccessor configurationAccessor)
			: base(configurationAccessor, "collaboration", false)
		{ }

		/// <summary>
		/// Reference to underlying configuration section.
		/// </summary>
		internal CollaborativeSection Configuration
		{
			// This exposes the section loaded by the base class.
			get { return base.Section; }
		}
	}
}
