namespace ALVATRO.Workbench.Shell.ToolBars
{
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

    /// <summary>
    /// Base class for button in default tool bar.
    /// </summary>
    public abstract class DefaultButton : ToolBarButton
    {
        /// <summary>
        /// Specifies key for shell resources.
        /// </summary>
        private const string WorkbenchResourceKey = "http://zallanex-electric.com/workbench/localization/toolbar";

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultButton"/> class.
        /// </summary>
        /// <param name="provider">Localization provider.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="shapeResource">Shape resource name.</param>
        /// <param name="order">Order.</param>
        protected DefaultButton(ILocalizationProvider provider, string resourceName, string shapeResource, int order)
            : base(Provide(provider, WorkbenchResourceKey, resourceName), shapeResource, order)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultButton"/> class.
        /// </summary>
        /// <param name="provider">Localization provider.</param>
        /// <param name="resourceKey">Resource key.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="shapeResource">Shape resource name.</param>
        /// <param name="order">Order.</param>
        protected DefaultButton(ILocalizationProvider provider, string resourceKey, string resourceName, string shapeResource, int order)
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
            // These checks run while the base constructor arguments are evaluated, so a null
            // argument fails before any base construction happens.
            Requires.NotNull(provider, "provider");
            Requires.NotNull(resourceKey, "resourceKey");
            // Unlike the menu and split button variants, a null resource name is rejected here as
            // well.
            Requires.NotNull(resourceName, "resourceName");

            // The localized data becomes the button's label source, taken from the given resource
            // key, or by default the shared toolbar resource key.
            return provider.GetLocalizedData(resourceKey, resourceName);
        }
    }
}
