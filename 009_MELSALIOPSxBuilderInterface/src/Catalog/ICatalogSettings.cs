
namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Interface for catalog settings
    /// </summary>
    public interface ICatalogSettings
    {
        /// <summary>
        /// Gets or sets the catalog family
        /// </summary>
        string CatalogFamily { get; set; }

        /// <summary>
        /// Gets or sets whether the current catalog displays the navigation bar
        /// </summary>
        bool DisplayNavigationBar { get; set; }

        /// <summary>
        /// Gets or sets whether the navigation inside the catalog is allowed
        /// </summary>
        bool AllowNavigation { get; set; }

        /// <summary>
        /// Gets or sets whether the catalog supports multiple profiles
        /// </summary>
        bool AllowMultipleProfile { get; set; }

        /// <summary>
        /// Gets or sets catalog title
        /// </summary>
        string SelectorTitle { get; set; }

        /// <summary>
        /// Gets or sets whether the selector view should display the quantity field
        /// </summary>
        bool DisplayProfileQuantity { get; set; }

        /// <summary>
        /// Gets or sets whether the selector view should display the subprofile quantity field
        /// </summary>
        bool DisplaySubProfileQuantity { get; set; }

        /// <summary>
        /// When true, the selector hides the product reference.
        /// </summary>
        bool HideReference { get; set; }
    }
}
