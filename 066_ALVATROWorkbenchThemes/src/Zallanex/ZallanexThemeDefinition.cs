using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Themes;

namespace ALVATRO.Workbench.Themes.Zallanex
{
    /// <summary>
    /// Describes Zallanex theme elements.
    /// </summary>
    [ThemeDefinition(ThemeName)]
    public class ZallanexThemeDefinition : ThemeDefinitionBase
    {
        #region Private Members

        /// <summary>
        /// Unique theme name.
        /// </summary>
        private const string ThemeName = "http://zallanex-electric.com/2015/workbench/themes/zallanex";

        /// <summary>
        /// Component model service to retrieve exported values.
        /// </summary>
        private readonly ExportProvider provider;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the name displayed by user.
        /// </summary>
        public override string DisplayName
        {
            // Resolved on every read, so the shown name follows the current culture.
            get { return Messages.DisplayName; }
        }

        /// <summary>
        /// Gets the image in an array of byte representing the theme.
        /// </summary>
        public override byte[] Image
        {
            // Null means the theme provides no preview image.
            get { return null; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="provider">Export provider injected by MEF manager.</param>
        [ImportingConstructor]
        public ZallanexThemeDefinition(ExportProvider provider)
        {
            // MEF supplies the provider; it is kept so that theme-tagged dictionaries can be
            // collected when resources are built.
            Requires.NotNull(provider, "provider");
            this.provider = provider;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Finalizes the resources creation.
        /// </summary>
        /// <returns>The given theme resources to inner merge.</returns>
        public override ResourceDictionary CreateResources()
        {
            // The root dictionary comes from the service provider, so its legacy aliases are
            // already registered.
            var dico = ALVATRO.ToolPattern.ServiceProvider.GetService<Resources>(this.ServiceProvider);
            // Only ResourceDictionary exports carrying this theme's contract name are merged; with
            // none, the root is returned unchanged.
            foreach (ResourceDictionary resource in this.provider.GetExportedValues<ResourceDictionary>(ThemeName))
            {
                // In WPF a key defined in the root wins over merged ones, and among merged
                // dictionaries a later one wins over an earlier one.
                dico.MergedDictionaries.Add(resource);
            }

            return dico;
        }

        #endregion
    }
}
