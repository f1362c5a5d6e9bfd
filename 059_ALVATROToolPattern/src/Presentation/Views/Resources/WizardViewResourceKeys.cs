namespace ALVATRO.ToolPattern.Presentation.Views.Resources
{
	/// <summary>
	/// String keys for resource lookup.
	/// </summary>
	public static class WizardViewResourceKeys
	{
        /// <summary>
        /// Recource key for wizard view.
        /// </summary>
		public static string ResourceKey = "http://vendor.example/toolpattern/localization/WizardViewResources";
	}
}
