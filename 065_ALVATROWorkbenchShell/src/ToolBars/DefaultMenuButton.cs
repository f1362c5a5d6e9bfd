namespace ALVATRO.Workbench.Shell.ToolBars
{
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

    /// <summary>
    /// Base class for menu button on default tool bar.
    /// </summary>
    public abstract class DefaultMenuButton : ToolBarMenuButton
    {
        /// <summary>
        /// Specifies key for shell resources.
        /// </summary>
        private const string WorkbenchResourceKey = "http://zallanex-electric.com/workbench/localization/toolbar";

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultMenuButton"/> class.
        /// </summary>
        /// <param name="provider">Localization provider.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="shapeResource">Shape resource name.</param>
        /// <param name="order">Order.</param>
        public DefaultMenuButton(ILocalizationProvider provider, string resourceName, string shapeResource, int order)
            : base(Provide(provider, WorkbenchResourceKey, resourceName), shapeResource, order)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultMenuButton"/> class.
        /// </summary>
        /// <param name="provider">Localization provider.</param>
        /// <param name="resourceKey">Resource key.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="shapeResource">Shape resource name.</param>
        /// <param name="order">Order.</param>
        public DefaultMenuButton(ILocalizationProvider provider, string resourceKey, string resourceName, string shapeResource, int order)
            : base(Provide(provider, resourceKey, resourceName), shapeResource, order)
        {
        }

        /// <summary>
        /// Requests localized data instance.
        /// </summary>
        /// <param name="provider">Localization provider.</param>
        /// <param name="resourceKey">Resource key.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <returns>Localized data instance.</returns>
        private static ILocalizedData Provide(ILocalizationProvider provider, string resourceKey, string resourceName)
        {
            // Checks run while the base constructor arguments are evaluated; resourceName itself
            // is passed on unchecked.
            Requires.NotNull(provider, "provider");
            Requires.NotNull(resourceKey, "resourceKey");

            // The localized data goes to the base ToolBarMenuButton; the short constructor uses
            // the shared toolbar resource key.
            return provider.GetLocalizedData(resourceKey, resourceName);
        }
    }
}
