namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog
{
    /// <summary>
    /// Display and navigation options of the selector for one catalog family. These are shared by
    /// the catalog configuration and used as the selector defaults.
    /// </summary>
    public interface ICatalogSettings
    {
        /// <summary>
        /// The catalog family
        /// </summary>
        string CatalogFamily { get; set; }

        /// <summary>
        /// Display the navigation bar
        /// </summary>
         bool DisplayNavigationBar { get; set; }

        /// <summary>
        /// Allow the navigation view
        /// </summary>
         bool AllowNavigation { get; set; }

        /// <summary>
        /// Allow multi profiles
        /// </summary>
         bool AllowMultipleProfile { get; set; }

        /// <summary>
        /// Title description
        /// </summary>
         string SelectorTitle { get; set; }

        /// <summary>
        /// Display the profile engraving and quantity buttons
        /// </summary>
         bool DisplayProfileQuantity { get; set; }

        /// <summary>
        /// Display the profile engraving in the subprofile engraving buttons
        /// </summary>
         bool DisplaySubProfileQuantity { get; set; }

        /// <summary>
        /// don't display the reference in the profile
        /// </summary>
         bool HideReference { get; set; }
        
    }
}
