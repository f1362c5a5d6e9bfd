using System;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.ToolPattern.Help
{
	/// <summary>
	/// Keeps the help manager's default culture equal to the interface culture.
	/// </summary>
	public class HelpLocalizationProvider: IInitializable
	{
		private readonly ILocalizationProvider localizationProvider;
		private readonly IHelpManager helpManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="HelpLocalizationProvider"/>.
		/// </summary>
		/// <param name="localizationProvider">Localization provider to track culture changes from for default culture in <paramref name="helpManager"/>.</param>
		/// <param name="helpManager">Help manager to cache culture on localization culture changes.</param>
		public HelpLocalizationProvider(ILocalizationProvider localizationProvider, IHelpManager helpManager) 
		{
			Requires.NotNull(localizationProvider, "localizationProvider");
			Requires.NotNull(helpManager, "helpManager");

			this.localizationProvider = localizationProvider;
			this.helpManager = helpManager;
		}

		/// <summary>
		/// Initializes the default culture and culture changed event handlers.
		/// </summary>
		public void Initialize()
		{
			helpManager.DefaultCulture = localizationProvider.Culture;
			localizationProvider.CultureChanged += OnLocalizationProviderCultureChanged;
		}

		/// <summary>
		/// Reads the culture from the provider rather than from the event arguments.
		/// </summary>
		private void OnLocalizationProviderCultureChanged(object sender, EventArgs e)
		{
			helpManager.DefaultCulture = localizationProvider.Culture;
		}
	}
}
