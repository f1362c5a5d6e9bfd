using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager
{
    /*************************************************/
    public interface IProductSelectorManager 
    {
        /// <summary>
        /// Event raised when the user close the product selector
        /// </summary>
        event EventHandler<IProfile> Closed;

        /// <summary>
        /// Gets or sets the name of the catalog to use. This must be set before showing the selector
        /// </summary>
        string CurrentCatalogName { get; set; }

        /// <summary>
        /// Gets or sets the family of the catalog to use. They must be set before showing the selector.
        /// </summary>
        string CurrentCatalogFamily { get; set; }

        /// <summary>
        /// Gets the current interface profile.
        /// </summary>
        IProfile Profile { get; set; }

        /// <summary>
        /// Gets or sets the settings to use when showing the catalog
        /// </summary>
        ISelectorSettings Settings { get; set; }

        /// <summary>
        /// Gets the settings interface of the catalog based on its family. 
        /// </summary>
        ICatalogSettings CatalogSettings { get; }

        /// <summary>
        /// Gets the default settings 
        /// </summary>
        /// <returns>The reference to the instnance of the settings, if settings is not yuet initialized.</returns>
        ISelectorSettings GetDefaultSettings();

        /// <summary>
        /// Show the selector ui
        /// </summary>
        void ShowSelector();

        /// <summary>
        /// Close the selector ui.
        /// </summary>
        void CloseSelector();
    }
    /*************************************************/
}
