namespace ALVATRO.Workbench.Shell.ToolBars
{
    using System.Windows.Input;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

    /// <summary>
    /// Base class for split button on default tool bar.
    /// </summary>
    public abstract class DefaultSplitButton : ToolBarMenuButton
    {
        /// <summary>
        /// Specifies key for shell resources.
        /// </summary>
        private const string WorkbenchResourceKey = "http://zallanex-electric.com/workbench/localization/toolbar";

        /// <summary>
        /// Holds command.
        /// </summary>
        private ICommand command;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultSplitButton"/> class.
        /// </summary>
        /// <param name="provider">Localization provider.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="shapeResource">Shape resource name.</param>
        /// <param name="order">Order.</param>
        protected DefaultSplitButton(ILocalizationProvider provider, string resourceName, string shapeResource, int order)
            : base(Provide(provider, WorkbenchResourceKey, resourceName), shapeResource, order)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultSplitButton"/> class.
        /// </summary>
        /// <param name="provider">Localization provider.</param>
        /// <param name="resourceKey">Resource key.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="shapeResource">Shape resource name.</param>
        /// <param name="order">Order.</param>
        public DefaultSplitButton(ILocalizationProvider provider, string resourceKey, string resourceName, string shapeResource, int order)
            : base(Provide(provider, resourceKey, resourceName), shapeResource, order)
        {
        }

        /// <summary>
        /// Gets or sets command for button.
        /// </summary>
        public ICommand Command
        {
            // The command is a plain field rather than a dependency property, so setting it raises
            // no change notification and supports no binding.
            get
            {
                return this.command;
            }

            set
            {
                this.command = value;
            }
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
            // Checks run while the base constructor arguments are evaluated; resourceName is
            // passed on unchecked.
            Requires.NotNull(provider, "provider");
            Requires.NotNull(resourceKey, "resourceKey");

            // The short constructor supplies the shared toolbar resource key, and the longer one
            // lets derived buttons use their own resource key.
            return provider.GetLocalizedData(resourceKey, resourceName);
        }
    }
}
