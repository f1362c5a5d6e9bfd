/*
 * Reads the "extensibility" configuration section and turns it into one aggregate composition
 * catalog. The catalog combines an extension-point catalog built from the configured contract
 * names with an extension catalog built from the configured extension entries. Both sequences are
 * lazy iterators, so the section is read only when a catalog enumerates them. They yield nothing
 * when the section is not defined or its collection is null. Each configured extension gets its
 * object from the service locator given to the constructor, at the moment the extension is
 * requested rather than when the catalog is built.
 */
using CommonServiceLocator;

using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Extensibility.Configuration
{
	public class ExtensibilityConfiguration : ConfigurationBase<ExtensibilityConfigurationSection>, IExtensibilityConfiguration
	{
		/// <summary>
		/// Adapts one configured extension entry into an extension definition whose value comes
		/// from the service locator, looked up by the entry's type and name.
		/// </summary>
		private class ExtensionSettingsDefinition : ExtensionDefinition
		{
			private readonly ExtensionSettings settings;
			private readonly IServiceLocator serviceLocator;

			internal ExtensionSettingsDefinition(ExtensionSettings settings, IServiceLocator serviceLocator)
				: base(settings.ContractName)
			{
				this.settings = settings;
				this.serviceLocator = serviceLocator;
			}

			public override object GetExtension()
			{
				// Looks the instance up again on every call instead of caching it, so what comes
				// back each time is up to the locator's registration for that type and name.
				return this.serviceLocator.GetInstance(settings.Type, settings.Name);
			}
		}

		private readonly IServiceLocator serviceLocator;

		private IEnumerable<IExtensionPointDefinition> ExtensionPointDefinitions
		{
			get 
			{
				ExtensionPointSettingsCollection exPointSettings = ((IsSectionDefined) ? Section.ExtensionPoints : default(ExtensionPointSettingsCollection));
				if (exPointSettings != null) {
					foreach (ExtensionPointSettings exPointSetting in exPointSettings) {
						yield return new ExtensionPointDefinition(exPointSetting.ContractName);
					}
				}
			}
		}
		private IEnumerable<IExtensionDefinition> ExtensionDefinitions
		{
			get
			{
				ExtensionSettingsCollection extSettings = ((IsSectionDefined) ? Section.Extensions : default(ExtensionSettingsCollection));
				if (extSettings != null) {
					foreach (ExtensionSettings extSetting in extSettings) {
						yield return new ExtensionSettingsDefinition(extSetting, serviceLocator);
					}
				}
			}
		}
		
		public ExtensibilityConfiguration(IConfigurationAccessor configurationAccessor, IServiceLocator serviceLocator)
			: base(configurationAccessor, "extensibility", false)
		{
			// Checked here so a missing locator fails when the configuration is constructed, not
			// later when an extension is first requested.
			Requires.NotNull(serviceLocator, "serviceLocator");
			this.serviceLocator = serviceLocator;
		}

		public ComposablePartCatalog CreateCatalog()
		{
			return new AggregateCatalog(new ExtensionPointCatalog(ExtensionPointDefinitions), new ExtensionCatalog(ExtensionDefinitions));
		}
	}
}
