namespace ALVATRO.Workbench.Shell.ToolBars
{
    using System.Windows;
    using System.Windows.Media;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
    using ALVATRO.ToolPattern.Resources;

    /// <summary>
    /// Base class for item that is used in default tool bar menu button items.
    /// </summary>
    public abstract class DefaultMenuButtonItem : ToolBarMenuButtonMenuItem
    {
        /// <summary>
        /// Specifies key for shell resources.
        /// </summary>
        private const string ResourceKey = "http://zallanex-electric.com/workbench/localization/toolbar";

        /// <summary>
        /// Holds localized data.
        /// </summary>
        private readonly ILocalizedData resource;

        /// <summary>
        /// Holds icon source.
        /// </summary>
        private readonly ImageSource icon;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultMenuButtonItem"/> class.
        /// </summary>
        /// <param name="provider">Localization provider.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="shapeResource">Shape resource.</param>
        /// <param name="application">Application instance.</param>
        private DefaultMenuButtonItem(ILocalizationProvider provider, string resourceName, string shapeResource, Application application)
        {
            // Both values are needed at once to load the label and to look up the icon resource.
            Requires.NotNull(provider, "provider");
            Requires.NotNull(application, "application");

            // Header and ToolTip both expose this same localized data, so the tooltip text matches
            // the header.
            this.resource = provider.GetLocalizedData(ResourceKey, resourceName);
            // The icon is resolved once at construction, so later changes to application resources
            // do not reach this item.
            this.icon = Provide(shapeResource, application);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultMenuButtonItem"/> class.
        /// </summary>
        /// <param name="provider">Localization provider.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="shapeResource">Shape resource name.</param>
        protected DefaultMenuButtonItem(ILocalizationProvider provider, string resourceName, string shapeResource)
            : this(provider, resourceName, shapeResource, Application.Current)
        {
        }

        /// <summary>
        /// Gets localized label for menu item header.
        /// </summary>
        public override ILocalizedData Header
        {
            get
            {
                return this.resource;
            }
        }

        /// <summary>
        /// Gets localized label for menu item tooltip.
        /// </summary>
        public override ILocalizedData ToolTip
        {
            get
            {
                return this.resource;
            }
        }

        /// <summary>
        /// Gets icon.
        /// </summary>
        public override object Icon
        {
            get
            {
                return this.icon;
            }
        }

        /// <summary>
        /// Loads item icon.
        /// </summary>
        /// <param name="shapeResource">Shape resource name.</param>
        /// <param name="application">Application instance.</param>
        /// <returns>Item icon.</returns>
        private static ImageSource Provide(string shapeResource, Application application)
        {
            // TryFindResource returns null for a missing key, so an unknown shape name leaves the
            // item without an icon rather than throwing.
            DrawingBrush drawingBrush = application.TryFindResource(shapeResource) as DrawingBrush;
            // A resource that exists but is not a DrawingBrush is also treated as missing.
            if (drawingBrush == null)
            {
                return null;
            }

            // Menu icons need an ImageSource, so the brush's Drawing is wrapped in a DrawingImage.
            return new DrawingImage(drawingBrush.Drawing);
        }
    }
}
