/*
 * Menu item base that takes both its text and its icon from resources. A single localized entry
 * serves as header and tooltip alike. The icon is built once at construction from a drawing brush
 * found in the current application's resources. Both are held in readonly fields and returned by
 * the overridden getters.
 */
using System.Windows;
using System.Windows.Media;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public abstract class DefaultMenuButtonItem : ToolBarMenuButtonMenuItem
    {
        private const string ResourceKey = "http://zallanex-electric.com/workbench/localization/toolbar";
        /// <summary>
        /// Returned by both Header and ToolTip, so the two always show the same localized text.
        /// </summary>
        private readonly ILocalizedData resource;
        /// <summary>
        /// Null when no shape resource was given or no drawing brush matched it; the item then has
        /// no icon.
        /// </summary>
        private readonly ImageSource icon;
        public override ILocalizedData Header
        {
            get { return resource; }
        }

        public override ILocalizedData ToolTip
        {
            get { return resource; }
        }

        public override object Icon
        {
            get { return icon; }
        }

        /// <summary>
        /// Uses the parameterless base constructor, so the base header and tooltip stay unset and
        /// this class must override Header and ToolTip, which it does. The protected overloads pass
        /// Application.Current as the application.
        /// </summary>
        private DefaultMenuButtonItem(ILocalizationProvider provider, string resourceKey, string resourceName, string shapeResource, Application application)
        {
            Requires.NotNull(provider, "provider");
            Requires.NotNull(application, "application");
            resource = provider.GetLocalizedData(resourceKey, resourceName);
            icon = Provide(shapeResource, application);
        }

        protected DefaultMenuButtonItem(ILocalizationProvider provider, string resourceKey, string resourceName, string shapeResource)
            : this(provider, resourceKey, resourceName, shapeResource, Application.Current)
        {
        }

        protected DefaultMenuButtonItem(ILocalizationProvider provider, string resourceName, string shapeResource)
            : this(provider, ResourceKey, resourceName, shapeResource)
        {
        }

        /// <summary>
        /// Returns null for a null or empty name, a missing resource, or a resource that isn't a
        /// DrawingBrush. Otherwise it wraps the brush's drawing in a DrawingImage so it can be
        /// shown as a menu icon.
        /// </summary>
        private static ImageSource Provide(string shapeResource, Application application)
        {
            if (string.IsNullOrEmpty(shapeResource))
                return null;
            DrawingBrush drawingBrush = application.TryFindResource(shapeResource) as DrawingBrush;
            if (drawingBrush == null)
                return null;
            return new DrawingImage(drawingBrush.Drawing);
        }
    }
}
